/*
 * Tests saved stroke phrases for the signed-in member. Each Save takes the next dup after the
 * member's highest. GetStrokes lists that member's phrases in dup order, without tother's.
 */
using System;
using System.Linq;
using torteRio.Models;
using Xunit;

namespace torteRio.Tests
{
    public class TabletStrokesTests : IDisposable
    {
        public TabletStrokesTests()
        {
            Dispose();
            Db.SignIn("tstroke");
        }

        public void Dispose() => Db.Run("emr", "DELETE FROM tablet_strokes WHERE ts_id IN ('tstroke', 'tother')");

        [Fact]
        public void PhrasesAreNumberedListedPerMemberAndDeleted()
        {
            var phrase = new TabletStrokes("tstroke");
            phrase.Save(new byte[] { 1 });
            Assert.Equal(1, phrase.Dup);
            Db.Run("emr", "INSERT INTO tablet_strokes SET ts_id = 'tstroke', ts_dup = 5, ts_strokes = ?", new byte[] { 5 });
            Db.Run("emr", "INSERT INTO tablet_strokes SET ts_id = 'tother', ts_dup = 2, ts_strokes = ?", new byte[] { 9 });
            phrase.Save(new byte[] { 6 });
            // The dup is 6 because it is one more than tstroke's highest dup, 5.
            Assert.Equal(6, phrase.Dup);

            var phrases = TabletStrokes.GetStrokes();
            Assert.Equal(new byte[] { 1, 5, 6 }, phrases.Select(p => p.Strokes.Single()));

            // Delete takes the row's Auto, not its dup.
            phrase.Delete(phrases[1].Auto);
            Assert.Equal(new byte[] { 1, 6 }, TabletStrokes.GetStrokes().Select(p => p.Strokes.Single()));
        }
    }
}
