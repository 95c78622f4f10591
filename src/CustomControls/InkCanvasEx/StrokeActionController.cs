/*
 * Keeps undo and redo stacks of changes to one InkCanvas's stroke collection. Every StrokesChanged
 * event is recorded as a step, Prev reverses the latest step and Next reapplies it. Replaying a
 * step changes the strokes itself, so a flag keeps that replay from being recorded as a new step.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Ink;

namespace torteRio.CustomControls.InkCanvasEx
{
    /// <summary>
    /// Undo and redo of the canvas's stroke changes: each change (a stroke drawn, erased, added or
    /// all cleared) is one step.
    /// </summary>
    public class StrokeActionController
    {
        private readonly InkCanvas _inkCanvas;
        private readonly Stack<StrokeCollectionChangedEventArgs> _undo = new Stack<StrokeCollectionChangedEventArgs>();
        private readonly Stack<StrokeCollectionChangedEventArgs> _redo = new Stack<StrokeCollectionChangedEventArgs>();
        /// <summary>
        /// True only while Apply changes the strokes, so those changes are not pushed as new undo
        /// steps.
        /// </summary>
        private bool _applying;

        public StrokeActionController(InkCanvas inkCanvas)
        {
            _inkCanvas = inkCanvas;
            _inkCanvas.Strokes.StrokesChanged += Strokes_StrokesChanged;
        }

        private void Strokes_StrokesChanged(object sender, StrokeCollectionChangedEventArgs e)
        {
            if (_applying) return;
            _undo.Push(e);
            // A new change made by the user discards the redo history.
            _redo.Clear();
        }

        private void Apply(StrokeCollection remove, StrokeCollection add)
        {
            _applying = true;
            _inkCanvas.Strokes.Remove(remove);
            _inkCanvas.Strokes.Add(add);
            _applying = false;
        }

        public void Prev()
        {
            if (_undo.Count == 0) return;
            var change = _undo.Pop();
            // Undo removes what the change added and puts back what it removed; the change then
            // moves to the redo stack so Next can repeat it.
            Apply(change.Added, change.Removed);
            _redo.Push(change);
        }

        public void Next()
        {
            if (_redo.Count == 0) return;
            var change = _redo.Pop();
            Apply(change.Removed, change.Added);
            _undo.Push(change);
        }

        public void Clear()
        {
            // Clearing a non-empty collection raises StrokesChanged like any other change, so it
            // is recorded as one undoable step, and both stacks are kept.
            _inkCanvas.Strokes.Clear();
        }
    }
}
