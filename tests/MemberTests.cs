/*
 * Integration tests of MemberRepository sign-in and member reads. The constructor writes member
 * tmember, locked, with a SHA-256 hash of pw1. REPLACE lets it overwrite a leftover row, and
 * Dispose deletes the member.
 */
using System;
using System.Threading.Tasks;
using ConvenientLib.Common.Cryption;
using torteRio.Src.Repository;
using Xunit;

namespace torteRio.Tests
{
    public class MemberTests : IDisposable
    {
        public MemberTests()
        {
            Db.Run("cs2002", "REPLACE member SET user_id = 'tmember', user_pass = ?, user_name = '테스터', user_bu = '06', user_jinchal = 'D1', user_lock = '1'", Encrypt.Sha256("pw1"));
        }

        public void Dispose() => Db.Run("cs2002", "DELETE FROM member WHERE user_id = 'tmember'");

        [Fact]
        public async Task SignInChecksThePasswordAndReadsTheMember()
        {
            Assert.True(await MemberRepository.PassLogin("tmember", "pw1"));
            Assert.False(await MemberRepository.PassLogin("tmember", "wrong"));

            var member = await MemberRepository.GetMember("tmember");
            Assert.Equal(("테스터", "06", "D1"), (member.Name, member.Bu, member.PJinchal));
            var record = member.ToUsrR();
            // ToUsrR puts PJinchal D1 into both SeBu and Jinchal instead of the bu 06, and All is
            // "1" here.
            Assert.Equal(("tmember", "D1", "D1", "1"), (record.ID, record.SeBu, record.Jinchal, record.All));
            // An unknown id gives null rather than throwing, for both the member and the name.
            Assert.Null(await MemberRepository.GetMember("nobody"));

            Assert.Equal("테스터", await MemberRepository.GetName("tmember"));
            Assert.Null(await MemberRepository.GetName("nobody"));
        }

        [Fact]
        public async Task UpdatePasswordChangesTheSignInAndUnlocks()
        {
            await MemberRepository.UpdatePassword("tmember", "pw2");

            Assert.True(await MemberRepository.PassLogin("tmember", "pw2"));
            Assert.False(await MemberRepository.PassLogin("tmember", "pw1"));
            // Changing the password also changes the lock flag from "1" to "0".
            Assert.Equal("0", (await MemberRepository.GetMember("tmember")).Lock);
        }
    }
}
