/*
 * Watches a text control while enabled and keeps its underlined spelling errors in step with the
 * text. Each text change first shifts the existing underlines, then posts a request. A background
 * thread waits until no request has arrived for DelayTickCount milliseconds, then marshals
 * SpellCheckNewText back onto the control's thread. That method rechecks only the changed span and
 * raises the spell error event for each new error. Underlines are painted onto a transparent
 * bitmap the size of the target and copied over the control after it paints, unless the target
 * draws errors itself; BeginUpdate and EndUpdate hold off repainting while the list is rebuilt.
 */
using System;
using System.Collections;
using System.ComponentModel.Design;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win;
namespace Infragistics.Win.UltraWinSpellChecker {
    public class AsYouTypeManager : IDisposable {
        /// <summary>
        /// Quiet period in milliseconds, measured as a difference of Environment.TickCount values,
        /// that must pass after the last posted request before a spell check runs.
        /// </summary>
        private const int DelayTickCount = 250;  // 1/4 second
        private bool enabled;
        /// <summary>
        /// False only while FullPaint is invalidating the control; the paint handler copies the
        /// underline bitmap only when this is true.
        /// </summary>
        private bool repaintInPaint;
        private UltraSpellChecker spellChecker;
        private object spellCheckTarget;
        /// <summary>
        /// Adapter that the spell checker resolves for spellCheckTarget; all reading of text,
        /// selection and geometry, and all hooking of events, goes through it.
        /// </summary>
        private ISpellCheckTarget spellCheckTargetImplementation;
        private UnderlinedErrorCollection underlinedErrors;
        /// <summary>
        /// Overlay bitmap that the underlines are painted onto; it stays null while the target has
        /// zero width or height.
        /// </summary>
        private Bitmap underlinesImage;
        /// <summary>
        /// Text as of the last completed spell check; SpellCheckNewText diffs against it to find
        /// the span that needs rechecking.
        /// </summary>
        private string lastSpellCheckedText;
        /// <summary>
        /// Text as of the last underline position update; UpdateUnderlinesWithChanges diffs against
        /// it, and the Resize handler repaints only while the text still equals it.
        /// </summary>
        private string lastReevaluateText;
        private bool isDisposed;
        /// <summary>
        /// True while a navigation key is down or a scroll is under way; the paint handler then
        /// skips copying the overlay unless middleScroll is set.
        /// </summary>
        private bool inScroll;
        private bool isUpdating;
        /// <summary>
        /// Toggled by each middle button press on the control; while it is true, every paint of the
        /// control rebuilds the overlay fully.
        /// </summary>
        private bool middleScroll;
        private bool createdInternally;
        /// <summary>
        /// True while a polling thread is running, so later posts only refresh lastPostTickCount
        /// instead of starting another thread.
        /// </summary>
        private bool pollingForSpellCheckingDelayEllapsed;
        // Used to determine whether the user is messing
        // with the text, or if they are done.
        private int lastPostTickCount;
        // Used to store the last error that was terminated by a
        // user not finishing the error off.
        private Error excludedError;
        /// <summary>
        /// Same as the public constructor, but also records the flag that CreatedInternally
        /// exposes.
        /// </summary>
        internal AsYouTypeManager(UltraSpellChecker spellChecker, object spellCheckTarget, bool createdInternally) : this(spellChecker, spellCheckTarget) {
            this.createdInternally = createdInternally;
        }
        /// <summary>
        /// Guards lastPostTickCount and the polling flag, which are shared between the UI thread
        /// and the polling thread.
        /// </summary>
        private object pollingSynchLock = new object();
        /// <summary>
        /// Serializes painting onto underlinesImage.
        /// </summary>
        private object paintUnderlinesSynchLock = new object();
        /// <summary>
        /// Resolves the adapter once, here; nothing is hooked or checked until Enabled is set to
        /// true.
        /// </summary>
        public AsYouTypeManager(UltraSpellChecker spellChecker, object spellCheckTarget) {
            if (spellChecker == null) {
                throw new ArgumentNullException("spellChecker");
            }
            if (spellCheckTarget == null) {
                throw new ArgumentNullException("spellCheckTarget");
            }
            this.spellChecker = spellChecker;
            this.spellCheckTarget = spellCheckTarget;
            this.spellCheckTargetImplementation = this.spellChecker.ResolveSpellCheckTargetImplementation(spellCheckTarget);
            this.underlinedErrors = new UnderlinedErrorCollection();
        }
        /// <summary>
        /// Wraps the error for display, adds it and repaints; the new underline is returned so the
        /// caller can keep hold of it.
        /// </summary>
        public virtual UnderlinedError AddUnderlinedError(Error error) {
            UnderlinedError newError = new UnderlinedError(this.spellChecker, error, this);
            this.AddUnderlinedError(newError);
            return newError;
        }
        public virtual void AddUnderlinedError(UnderlinedError underlinedError) {
            this.underlinedErrors.Add(underlinedError);
            this.Refresh();
        }
        /// <summary>
        /// Suppresses FullPaint until EndUpdate is called. Because this is a plain flag, calls do
        /// not nest: one EndUpdate ends any number of BeginUpdate calls.
        /// </summary>
        public void BeginUpdate() {
            this.isUpdating = true;
        }
        public virtual void ClearUnderlinedErrors() {
            this.underlinedErrors.Clear();
            this.Refresh();
        }
        public void Dispose() {
            this.Dispose(true);
        }
        /// <summary>
        /// Repaints unconditionally, even when BeginUpdate was never called.
        /// </summary>
        public void EndUpdate() {
            this.isUpdating = false;
            this.Refresh();
        }
        /// <summary>
        /// Linear scan that stops at the first underline starting past the index, which relies on
        /// the list being in ascending start order. Example: with underlines 3..6 and 10..12, index
        /// 8 misses 3..6, stops at 10 and returns null.
        /// </summary>
        public UnderlinedError GetErrorAtCharIndex(int index) {
            foreach (UnderlinedError error in this.underlinedErrors) {
                if (index < error.Error.StartIndex) {
                    break;
                }
                if (error.Error.ContainsIndex(index)) {
                    return error;
                }
            }
            return null;
        }
        /// <summary>
        /// Maps a client point to a character index through the adapter, then looks up the
        /// underline at that index.
        /// </summary>
        public UnderlinedError GetErrorAtPoint(Point location) {
            return this.GetErrorAtCharIndex(this.spellCheckTargetImplementation.GetCharIndexFromPoint(location));
        }
        /// <summary>
        /// Removes whatever entry IndexOf reports for the error, if there is one, and does not
        /// repaint.
        /// </summary>
        public void IgnoreError(Error error) {
            int index = this.underlinedErrors.IndexOf(error);
            if (index >= 0) {
                this.underlinedErrors.RemoveAt(index);
            }
        }
        /// <summary>
        /// Called on every text change. It records the time of the request; a running polling
        /// thread sees the new time and keeps waiting, otherwise a new thread is started to wait
        /// out the delay.
        /// </summary>
        public void PostSpellCheckRequest() {
            lock (this.pollingSynchLock) {
                this.lastPostTickCount = System.Environment.TickCount;
                if (this.pollingForSpellCheckingDelayEllapsed) {
                    return;
                }
            }
            ThreadStart threadStart = new ThreadStart(this.PollForSpellCheckingDelayEllapsed);
            Thread thread = new Thread(threadStart);
            thread.Start();
        }
        public virtual void Refresh() {
            this.FullPaint(true);
        }
        /// <summary>
        /// Rebuilds every underline from scratch with painting suspended; both text snapshots are
        /// set to the current text, so later diffs are measured from here.
        /// </summary>
        public void RecheckAllText() {
            // Recheck all text in the control. This may get fired when
            // the dictionary options change.
            this.BeginUpdate();
            // Get all the Text from the control.
            string text = this.spellCheckTargetImplementation.Text;
            // Track this change
            this.lastSpellCheckedText = this.lastReevaluateText = text;
            // Clear the error collection.
            this.UnderlinedErrors.Clear();
            // Spell check all of the text.
            this.SpellCheckText(text, new TextChangeInfo(0, text.Length - 1, text.Length), -1);
            this.EndUpdate();
        }
        public virtual bool RemoveUnderlinedError(UnderlinedError underlinedError) {
            bool result = this.underlinedErrors.Remove(underlinedError);
            this.Refresh();
            return result;
        }
        /// <summary>
        /// Used when the target draws errors itself: paints the underlines straight onto the
        /// supplied graphics instead of the overlay bitmap, and only while the manager is enabled.
        /// </summary>
        internal void DrawErrors(ref UIElementDrawParams drawParams) {
            if (!this.enabled) {
                return;
            }
            this.PaintUnderlines(drawParams.Graphics);
        }
        /// <summary>
        /// Rechecks the given span of the current text; passing -1 as the excluded index means no
        /// word at the cursor is held back.
        /// </summary>
        internal void RecheckText(int startIndex, int endIndex) {
            this.SpellCheckText(this.spellCheckTargetImplementation.Text, new TextChangeInfo(startIndex, endIndex, 0), -1);
        }
        /// <summary>
        /// Repeated calls return at once; managed cleanup unhooks the control events, drops the
        /// overlay and clears the underlines.
        /// </summary>
        protected virtual void Dispose(bool cleanManagedResources) {
            if (this.isDisposed) {
                return;
            }
            this.isDisposed = true;
            if (cleanManagedResources) {
                this.DisableWatching();
            }
        }
        /// <summary>
        /// Rebuilds the overlay bitmap, optionally invalidates the control, then copies the bitmap
        /// over it. Nothing is done between BeginUpdate and EndUpdate. Locking the adapter keeps
        /// full paints from different threads from interleaving.
        /// </summary>
        protected virtual void FullPaint(bool refreshControl) {
            if (this.isUpdating) {
                return;
            }
            lock (this.spellCheckTargetImplementation) {
                this.PrePaint();
                this.repaintInPaint = false;
                if (refreshControl) {
                    this.spellCheckTargetImplementation.Control.Invalidate();
                }
                this.repaintInPaint = true;
                this.DrawUnderlinesImageToControl();
            }
        }
        /// <summary>
        /// Resizes the bitmap first, so the underlines are drawn on a bitmap that matches the
        /// target's current size.
        /// </summary>
        protected virtual void PrePaint() {
            this.EnsureUnderlinesImageIsCorrectSize();
            this.PaintUnderlinesOnBitmap();
        }
        /// <summary>
        /// Reports the word held back while the user was typing once the user has left it. That is
        /// the case when the control has lost focus, or when the caret is neither inside the word
        /// nor directly after it. Example: with a held-back word at 10..14, a caret at 15 keeps it
        /// held back, while a caret at 20 releases it through the spell error event.
        /// </summary>
        private void AddExcludedErrorIfUserHasLeftIt() {
            int selectionStart = this.spellCheckTargetImplementation.SelectionStart;
            // A user may have corrected an error before they were finished
            // spelling it. This is used to determine if the user is done
            // typing or not, and whether to ignore the rest of the word or
            // not.
            if (this.excludedError != null) {
                if (!this.spellCheckTargetImplementation.Control.Focused || (!this.excludedError.ContainsIndex(this.spellCheckTargetImplementation.SelectionStart) && this.excludedError.EndIndex + 1 != selectionStart)) {
                    int replacementDifference;
                    // The replacement offset is not used here, because no later errors are shifted
                    // by it.
                    this.FireSpellErrorEvent(this.excludedError, out replacementDifference);
                    this.excludedError = null;
                }
            }
        }
        /// <summary>
        /// Runs on the worker thread that the mouse wheel handler starts. It waits 200 ms, then
        /// invokes the Scrolled handler on the form's thread with a scroll-end argument, so the
        /// overlay is redrawn after wheel scrolling settles.
        /// </summary>
        private void DelayScroll() {
            Thread.Sleep(200); // 200ms = about 5fps
            this.spellCheckTargetImplementation.Control.FindForm().Invoke(new ScrolledEventHandler(this.spellCheckee_Scrolled), new object[] {
                this,
                new ScrolledEventArgs(Orientation.Vertical, true)
            });
        }
        /// <summary>
        /// Draws the overlay directly onto the control's surface; nothing happens when the target
        /// draws errors itself, when there is no bitmap, or before the control has a handle.
        /// </summary>
        private void DrawUnderlinesImageToControl() {
            if (this.spellCheckTargetImplementation.DrawsErrors) {
                return;
            }
            if (this.underlinesImage == null) {
                return;
            }
            if (this.spellCheckTargetImplementation.Control.IsHandleCreated) {
                using (Graphics grfx = this.spellCheckTargetImplementation.Control.CreateGraphics()) {
                    grfx.DrawImageUnscaled(this.underlinesImage, 0, 0);
                }
            }
        }
        /// <summary>
        /// Creates the overlay and hooks the text, mouse, key, focus, font, size, paint and scroll
        /// events. Both snapshots are then reset to empty before the position update and the posted
        /// check, so those diffs are measured against empty text.
        /// </summary>
        private void EnableWatching() {
            if (this.spellCheckTargetImplementation.Size.Width > 0 && this.spellCheckTargetImplementation.Size.Height > 0) {
                this.underlinesImage = new Bitmap(this.spellCheckTargetImplementation.Size.Width, this.spellCheckTargetImplementation.Size.Height);
            }
            this.spellCheckTargetImplementation.TextChanged += new EventHandler(this.spellCheckee_TextChanged);
            this.spellCheckTargetImplementation.Control.MouseDown += new MouseEventHandler(this.spellCheckee_MouseDown);
            this.spellCheckTargetImplementation.Control.MouseUp += new MouseEventHandler(this.spellCheckee_MouseUp);
            this.spellCheckTargetImplementation.ControlPaint += new EventHandler(this.spellCheckee_ControlPaint);
            this.spellCheckTargetImplementation.Scrolled += new ScrolledEventHandler(this.spellCheckee_Scrolled);
            this.spellCheckTargetImplementation.Control.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.spellCheckee_MouseWheel);
            this.spellCheckTargetImplementation.Control.KeyDown += new KeyEventHandler(this.spellCheckee_KeyDown);
            this.spellCheckTargetImplementation.Control.KeyUp += new KeyEventHandler(this.spellCheckee_KeyUp);
            this.spellCheckTargetImplementation.Control.Leave += new EventHandler(this.spellCheckee_Leave);
            this.spellCheckTargetImplementation.Control.FontChanged += new EventHandler(this.spellCheckee_FormatChanged);
            this.spellCheckTargetImplementation.Control.Resize += new EventHandler(this.spellCheckee_Resize);
            this.lastSpellCheckedText = string.Empty;
            this.lastReevaluateText = string.Empty;
            this.excludedError = null;
            this.UpdateUnderlinesWithChanges();
            this.PostSpellCheckRequest();
        }
        /// <summary>
        /// Replaces the bitmap whenever the target's size differs, disposing the old one; a target
        /// with zero width or height leaves it null, so painting is skipped.
        /// </summary>
        private void EnsureUnderlinesImageIsCorrectSize() {
            if (this.spellCheckTargetImplementation.DrawsErrors) {
                return;
            }
            Size size = this.spellCheckTargetImplementation.Size;
            if ((this.underlinesImage == null) || (this.underlinesImage.Height != size.Height) || (this.underlinesImage.Width != size.Width)) {
                if (this.underlinesImage != null) {
                    this.underlinesImage.Dispose();
                }
                if ((size.Width > 0) && (size.Height > 0)) {
                    this.underlinesImage = new Bitmap(size.Width, size.Height);
                } else {
                    this.underlinesImage = null;
                }
            }
        }
        /// <summary>
        /// True when the error overlaps the inclusive range startIndex..endIndex: it covers the
        /// start, lies wholly inside, or covers the end. Example: for range 5..9, error 8..12
        /// passes the third test, while error 10..12 passes none.
        /// </summary>
        private static bool ErrorIntersectsWithRegion(int startIndex, int endIndex, Error error) {
            return ((error.StartIndex <= startIndex) && (startIndex <= error.EndIndex)) || ((startIndex <= error.StartIndex) && (error.EndIndex <= endIndex)) || ((error.StartIndex <= endIndex) && (endIndex <= error.EndIndex));
        }
        /// <summary>
        /// Undoes EnableWatching: drops the overlay and every underline, unhooks each event and
        /// invalidates the control so the drawn underlines disappear. Removing with new delegate
        /// instances works because delegates compare equal by target and method.
        /// </summary>
        private void DisableWatching() {
            if (this.underlinesImage != null) {
                this.underlinesImage.Dispose();
                this.underlinesImage = null;
            }
            this.underlinedErrors.Clear();
            this.spellCheckTargetImplementation.TextChanged -= new EventHandler(this.spellCheckee_TextChanged);
            this.spellCheckTargetImplementation.Control.MouseDown -= new MouseEventHandler(this.spellCheckee_MouseDown);
            this.spellCheckTargetImplementation.Control.MouseUp -= new MouseEventHandler(this.spellCheckee_MouseUp);
            this.spellCheckTargetImplementation.Control.MouseWheel -= new MouseEventHandler(this.spellCheckee_MouseWheel);
            this.spellCheckTargetImplementation.ControlPaint -= new EventHandler(this.spellCheckee_ControlPaint);
            this.spellCheckTargetImplementation.Scrolled -= new ScrolledEventHandler(this.spellCheckee_Scrolled);
            this.spellCheckTargetImplementation.Control.KeyDown -= new KeyEventHandler(this.spellCheckee_KeyDown);
            this.spellCheckTargetImplementation.Control.KeyUp -= new KeyEventHandler(this.spellCheckee_KeyUp);
            this.spellCheckTargetImplementation.Control.Leave -= new EventHandler(this.spellCheckee_Leave);
            this.spellCheckTargetImplementation.Control.FontChanged -= new EventHandler(this.spellCheckee_FormatChanged);
            this.spellCheckTargetImplementation.Control.Resize -= new EventHandler(this.spellCheckee_Resize);
            this.spellCheckTargetImplementation.Control.Invalidate();
        }
        /// <summary>
        /// Raises SpellError with MarkAsError as the default action, then acts on the handler's
        /// choice. Replace edits the control text and reports the length change, so later errors
        /// can be shifted; replacing a word with itself falls back to underlining it; None drops
        /// the error. Example: replacing a 3-letter word with a 5-letter one gives a difference of
        /// 2.
        /// </summary>
        private void FireSpellErrorEvent(Error error, out int replacementDifference) {
            replacementDifference = 0;
            SpellErrorEventArgs e = new SpellErrorEventArgs(error, SpellErrorAction.MarkAsError, this.spellCheckTarget);
            this.spellChecker.FireEvent(SpellCheckerEventIds.SpellError, e);
            switch (e.Action) {
                case SpellErrorAction.Replace:
                    if (error.CheckedWord != e.ReplaceWord) {
                        this.spellCheckTargetImplementation.Replace(error.StartIndex, error.CheckedWord.Length, e.ReplaceWord);
                        replacementDifference = e.ReplaceWord.Length - error.CheckedWord.Length;
                        break;
                    }
                    this.AddUnderlinedError(new UnderlinedError(this.spellChecker, error, this));
                    break;
                case SpellErrorAction.MarkAsError:
                    this.AddUnderlinedError(new UnderlinedError(this.spellChecker, error, this));
                    break;
                case SpellErrorAction.None:
                    break;
            }
        }
        /// <summary>
        /// Index into the underline list of the first underline at or after the first visible
        /// character; painting starts there.
        /// </summary>
        private int GetFirstVisibleUnderlineIndex() {
            return this.GetUnderlinedErrorIndexOnOrAfterCharIndex(this.spellCheckTargetImplementation.GetFirstVisibleCharIndex());
        }
        /// <summary>
        /// A negative lookup result is treated as the bitwise complement of an insertion point, so
        /// complementing it gives the first underline after charIndex. Example: -3 becomes 2.
        /// </summary>
        private int GetUnderlinedErrorIndexOnOrAfterCharIndex(int charIndex) {
            int index = this.underlinedErrors.GetUnderlinedErrorStartingAt(charIndex);
            if (index < 0) {
                // It is the inverse of the insert result, which
                // was the insert result of the edit we are inserting
                // before.
                index = ~index;
            }
            return index;
        }
        /// <summary>
        /// An empty change span with shorter text means characters were only removed, and that
        /// still needs a recheck even though nothing was added.
        /// </summary>
        private static bool HasDeleteOccurred(TextChangeInfo changeInfo, string newText, string oldText) {
            return ((changeInfo.StartChangeIndex == changeInfo.EndChangeIndex) && (newText.Length < oldText.Length));
        }
        /// <summary>
        /// Draws each underline from the first visible one onward, turning its start and end
        /// character indexes into points on the text baseline. An underline starting below the
        /// control's height is skipped, and one starting above the top ends the loop. A word whose
        /// start and end lie on different baselines is painted as two segments.
        /// </summary>
        private void PaintUnderlines(Graphics grfx) {
            // Tell the Rich Text Box (if we are using one) not to repeatedly
            // cross the boundary between managed and unmanaged code
            // while we are painting underlines
            RichTextBoxWrapper wrapper = this.spellCheckTargetImplementation as RichTextBoxWrapper;
            if (wrapper != null) {
                wrapper.OpenCache();
            }
            // start with the error on or before the current selection start
            int firstIndex = this.GetFirstVisibleUnderlineIndex();
            // The finally block closes the cache even if a coordinate lookup throws.
            try {
                for (int i = firstIndex; i < this.underlinedErrors.Count; i++) {
                    UnderlinedError underline = this.underlinedErrors[i];
                    Point startLocation = this.spellCheckTargetImplementation.GetPointFromCharIndex(underline.Error.StartIndex);
                    int startBaselineOffset = this.spellCheckTargetImplementation.GetBaselineOffsetAtCharIndex(underline.Error.StartIndex);
                    if (startLocation.Y > this.spellCheckTargetImplementation.Size.Height || startLocation.Y < -startBaselineOffset) {
                        // we're outside the control's client area
                        if (startLocation.Y > this.spellCheckTargetImplementation.Size.Height) {
                            continue;
                        } else {
                            break;
                        }
                    }
                    Point endLocation = this.spellCheckTargetImplementation.GetPointFromCharIndex(underline.Error.EndIndex);
                    // The point for a character is at its left edge, so the width of the end
                    // character is added to reach its right edge.
                    endLocation.X += this.spellCheckTargetImplementation.GetCharWidth(underline.Error.EndIndex);
                    int endBaselineOffset = this.spellCheckTargetImplementation.GetBaselineOffsetAtCharIndex(underline.Error.EndIndex);
                    // Wrapped word: the loop finds the first character on a new line. Example: for
                    // a word at 40..47 where 44 starts a new line, one segment is painted from 40
                    // to the point of 43, then another from 44 to past 47.
                    if (startLocation.Y + startBaselineOffset != endLocation.Y + endBaselineOffset) {
                        Point midPoint = endLocation;
                        Point lastStartPoint = endLocation;
                        for (int errorIndex = underline.Error.StartIndex; errorIndex <= underline.Error.EndIndex; errorIndex++) {
                            midPoint = this.spellCheckTargetImplementation.GetPointFromCharIndex(errorIndex);
                            if (midPoint.Y != startLocation.Y) {
                                midPoint.Y += this.spellCheckTargetImplementation.GetBaselineOffsetAtCharIndex(errorIndex);
                                if (errorIndex <= underline.Error.StartIndex) {
                                    break;
                                }
                                lastStartPoint = this.spellCheckTargetImplementation.GetPointFromCharIndex(errorIndex - 1);
                                lastStartPoint.Y += this.spellCheckTargetImplementation.GetBaselineOffsetAtCharIndex(errorIndex - 1);
                                break;
                            }
                        }
                        startLocation.Y += startBaselineOffset;
                        underline.Paint(grfx, startLocation, lastStartPoint);
                        startLocation = midPoint;
                    } else {
                        startLocation.Y += startBaselineOffset;
                    }
                    // Giving both ends the start's baseline keeps the final segment horizontal.
                    endLocation.Y = startLocation.Y;
                    underline.Paint(grfx, startLocation, endLocation);
                }
            } finally {
                // Re-enable the cache.
                if (wrapper != null) {
                    wrapper.CloseCache();
                }
            }
        }
        /// <summary>
        /// Clears the overlay to transparent and paints the visible underlines onto it; this is
        /// skipped when the target draws errors itself or there is no bitmap.
        /// </summary>
        private void PaintUnderlinesOnBitmap() {
            if (this.spellCheckTargetImplementation.DrawsErrors) {
                return;
            }
            if (this.underlinesImage == null) {
                return;
            }
            lock (this.paintUnderlinesSynchLock) {
                using (Graphics grfx = Graphics.FromImage(this.underlinesImage)) {
                    grfx.Clear(Color.Transparent);
                    this.PaintUnderlines(grfx);
                }
            }
        }
        /// <summary>
        /// Body of the polling thread. It checks every 50 ms and stops once DelayTickCount ms pass
        /// with no newer request, then queues SpellCheckNewText on the control's thread through
        /// BeginInvoke. Example: posts at 1000 and 1200 ms make the check run at about 1450 to 1500
        /// ms.
        /// </summary>
        private void PollForSpellCheckingDelayEllapsed() {
            this.pollingForSpellCheckingDelayEllapsed = true;
            while (true) {
                lock (this.pollingSynchLock) {
                    if (System.Environment.TickCount - this.lastPostTickCount >= DelayTickCount) {
                        this.pollingForSpellCheckingDelayEllapsed = false;
                        break;
                    }
                }
                System.Threading.Thread.Sleep(50);
            }
            // Exceptions from marshalling, such as the control having no handle, are discarded so
            // the worker thread simply ends.
            try {
                if (!this.spellCheckTargetImplementation.Control.IsDisposed) {
                    this.spellCheckTargetImplementation.Control.BeginInvoke(new MethodInvoker(this.SpellCheckNewText));
                }
            } catch {
            }
        }
        /// <summary>
        /// Removes each underline overlapping the inclusive range, stopping at the first one that
        /// starts after endIndex, and also forgets the held-back word if it overlaps. Matches are
        /// removed in a second pass, so the first loop does not modify the collection it is
        /// enumerating.
        /// </summary>
        private void RemoveUnderlinesInRegion(int startIndex, int endIndex) {
            // add the isUpdating check as there is an annoying 'jitter' when rapid
            // double-clicking and in the middle of doing something else 
            bool mustEndUpdate = !this.isUpdating;
            // Only the outermost caller ends the update, because a nested EndUpdate would repaint
            // in the middle of the caller's work.
            if (mustEndUpdate) {
                this.BeginUpdate();
            }
            ArrayList removalList = new ArrayList();
            foreach (UnderlinedError underline in this.underlinedErrors) {
                if (endIndex < underline.Error.StartIndex) {
                    break;
                }
                // Find any error that intersects with the region.
                if (ErrorIntersectsWithRegion(startIndex, endIndex, underline.Error)) {
                    removalList.Add(underline);
                }
            }
            // Remove the errors found to intersect the region.
            foreach (UnderlinedError underline in removalList) {
                this.underlinedErrors.Remove(underline);
            }
            // Make sure that the excluded error is removed as well.
            if (this.excludedError != null) {
                if (ErrorIntersectsWithRegion(startIndex, endIndex, this.excludedError)) {
                    this.excludedError = null;
                }
            }
            if (mustEndUpdate) {
                this.EndUpdate();
            }
        }
        /// <summary>
        /// Parameterless form for the MethodInvoker used by the polling thread; the word at the
        /// cursor may be held back.
        /// </summary>
        private void SpellCheckNewText() {
            SpellCheckNewText(false);
        }
        /// <summary>
        /// Used by pollingForSpellCheckingDelayEllapsed
        /// </summary>
        internal void SpellCheckNewText(bool allowErrorAtCursor) {
            // Runs on the control's thread. It diffs the current text against
            // lastSpellCheckedText, widens the change to whole words, removes the underlines in
            // that span and rechecks it. While the user types in a focused control with the caret
            // outside any underline, the word at the caret is kept as excludedError instead of
            // being reported; allowErrorAtCursor turns that off.
            if (this.spellCheckTargetImplementation.Control.IsDisposed || this.isDisposed) {
                return;
            }
            if (!this.enabled) {
                // if this object is disabled, ignore this call
                return;
            }
            string currentText = this.spellCheckTargetImplementation.Text;
            try {
                this.BeginUpdate();
                // The finally block still updates lastSpellCheckedText and ends the update on this
                // early return.
                if (currentText.Length == 0) {
                    // if the control text is empty, there is nothing to do 
                    this.UnderlinedErrors.Clear();
                    return;
                }
                // Word boundaries are computed on the full current text before the change span is
                // widened.
                this.spellChecker.TextBoundary.SetText(currentText);
                TextChangeInfo change = TextChangeInfo.GetChange(currentText, this.lastSpellCheckedText);
                int cursor = this.spellCheckTargetImplementation.SelectionStart;
                UnderlinedError cursorNarrowErrorInNewText = this.GetErrorAtCharIndex(cursor);
                if (cursorNarrowErrorInNewText == null) {
                    // a space preceeding a miss-spelled word could cause the 
                    // this.GetErrorAtCharIndex(cursor) to return null so we need to check if
                    // text is at cursor - 1 before further analysis
                    cursorNarrowErrorInNewText = this.GetErrorAtCharIndex(cursor - 1);
                }
                // Widens the span so that a partly edited word is rechecked as a whole.
                change.AdjustForWordBoundaries(this.spellChecker.TextBoundary, currentText.Length);
                // Releases a held-back word the user has left before the changed span is cleared;
                // an underline added for it is removed again if it lies inside that span.
                this.AddExcludedErrorIfUserHasLeftIt();
                this.RemoveUnderlinesInRegion(change.StartChangeIndex, change.EndChangeIndex);
                // if text was added, spell check it
                if ((change.StartChangeIndex < change.EndChangeIndex) || HasDeleteOccurred(change, currentText, this.lastSpellCheckedText)) {
                    // only set the index of the excluded word may be set when a user
                    // is typing; otherwise spell check all visible text.
                    int excludedIndex = -1;
                    // Example: after typing a misspelled 4-letter word at 0 with the caret at 4
                    // and no underline near it, excludedIndex becomes 4, so the error at 0..3 is
                    // held back rather than reported.
                    if (!allowErrorAtCursor && (cursorNarrowErrorInNewText == null) && this.spellCheckTargetImplementation.Control.Focused) {
                        excludedIndex = cursor;
                    }
                    this.SpellCheckText(currentText, change, excludedIndex);
                }
            } finally {
                // Set in finally so the next diff starts from this text even if the check throws.
                this.lastSpellCheckedText = currentText;
                this.EndUpdate();
            }
        }
        /// <summary>
        /// Checks the changed span and handles each error found, in order. An error containing the
        /// excluded index, or the character just before it, becomes excludedError instead of being
        /// reported. Replacements change the text length, so the running total of length changes is
        /// added to each later error's start.
        /// </summary>
        private void SpellCheckText(string newText, TextChangeInfo changeInfo, int indexInExcludedWord) {
            ErrorCollection errors = this.spellChecker.CheckNewText(newText, changeInfo, spellCheckTarget);
            int indexInCorrectedText = 0;
            foreach (Error error in errors) {
                // Setting StartIndex also recomputes EndIndex from the word length.
                error.StartIndex += indexInCorrectedText;
                int replacementDifference;
                if ((error.ContainsIndex(indexInExcludedWord + indexInCorrectedText)) || (error.ContainsIndex(indexInExcludedWord + indexInCorrectedText - 1))) {
                    this.excludedError = error;
                } else {
                    this.FireSpellErrorEvent(error, out replacementDifference);
                    indexInCorrectedText += replacementDifference;
                }
            }
        }
        /// <summary>
        /// Shifts one error for an edit of change.Magnitude characters at StartChangeIndex, and
        /// returns false when the error should be dropped. Errors after the edit move by the
        /// magnitude and are dropped if pushed before the edit or past the end of the text. An
        /// error that the edit starts inside, or directly after, has its end moved and clamped
        /// between the edit start and the last character; it is dropped if one character or less
        /// remains. Example: error 10..14 with magnitude 2 at 5 becomes 12..16.
        /// </summary>
        private static bool UpdateErrorWithChanges(string currentText, TextChangeInfo change, Error error) {
            if (change.StartChangeIndex < error.StartIndex) {
                error.StartIndex += change.Magnitude;
                // Has the error moved or been deleted off of the control?
                if ((error.StartIndex < change.StartChangeIndex) || (currentText.Length <= error.StartIndex)) {
                    return false;
                }
            } else if (change.StartChangeIndex - 1 <= error.EndIndex) {
                error.SetEndIndex(Math.Min(Math.Max(change.StartChangeIndex, error.EndIndex + change.Magnitude), currentText.Length - 1));
                if (error.EndIndex <= error.StartIndex) {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Moves the underlines with each edit before any recheck, so they stay on their words
        /// while the delay runs; it keeps its own snapshot, lastReevaluateText.
        /// </summary>
        private void UpdateUnderlinesWithChanges() {
            // updates the location of underlined errors to match any text edits that were made
            string currentText = this.spellCheckTargetImplementation.Text;
            TextChangeInfo change = TextChangeInfo.GetChange(currentText, this.lastReevaluateText);
            // If this method is not being called from SpellCheckNewText, it's dependent on the change information to
            // be accurate.
            bool mustEndUpdate = !this.isUpdating;
            if (mustEndUpdate) {
                this.BeginUpdate();
            }
            this.lastReevaluateText = currentText;
            for (int i = 0; i < this.underlinedErrors.Count && i >= 0; i++) {
                UnderlinedError underlinedError = this.underlinedErrors[i];
                if (!UpdateErrorWithChanges(currentText, change, underlinedError.Error)) {
                    // remove the error from our list
                    this.underlinedErrors.RemoveAt(i--);
                }
            }
            // Deal with error we were previously precautious about.
            if ((this.excludedError != null) && (!UpdateErrorWithChanges(currentText, change, this.excludedError))) {
                this.excludedError = null;
            }
            if (mustEndUpdate) {
                this.EndUpdate();
            }
        }
        /// <summary>
        /// After the control paints, draws the overlay back on top of it, except while keyboard or
        /// scrollbar scrolling is under way.
        /// </summary>
        private void spellCheckee_ControlPaint(object sender, EventArgs e) {
            if (!this.Enabled) {
                return;
            }
            if (this.inScroll && !this.middleScroll) {
                return;
            }
            if (this.middleScroll) {
                // This is done to force the control to re-calculate the
                // selected character because a middle mouse button scroll
                // changes the character index scrolled to when it reaches
                // the selected character.
                this.FullPaint(false);
            } else if (this.repaintInPaint) {
                this.DrawUnderlinesImageToControl();
            }
        }
        private void spellCheckee_FormatChanged(object sender, EventArgs e) {
            if (!this.Enabled) {
                return;
            }
            this.FullPaint(true);
        }
        private void spellCheckee_Leave(object sender, EventArgs e) {
            if (!this.Enabled) {
                return;
            }
            this.DrawUnderlinesImageToControl();
            this.AddExcludedErrorIfUserHasLeftIt();
        }
        /// <summary>
        /// Navigation keys mark a scroll as under way, which pauses overlay copying in the paint
        /// handler until the key is released.
        /// </summary>
        private void spellCheckee_KeyDown(object sender, KeyEventArgs e) {
            if (!this.Enabled) {
                return;
            }
            // Only scroll when up, down, left, right
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right || e.KeyCode == Keys.PageUp || e.KeyCode == Keys.PageDown || e.KeyCode == Keys.Enter) {
                this.inScroll = true;
            } else {
                this.inScroll = false;
            }
        }
        /// <summary>
        /// Caret movement keys may leave a held-back word, so it is released here; releasing any
        /// key ends the scroll state and repaints.
        /// </summary>
        private void spellCheckee_KeyUp(object sender, KeyEventArgs e) {
            if (!this.Enabled) {
                return;
            }
            // Only scroll when up, down, left, right
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right || e.KeyCode == Keys.PageUp || e.KeyCode == Keys.PageDown || e.KeyCode == Keys.End || e.KeyCode == Keys.Home) {
                this.AddExcludedErrorIfUserHasLeftIt();
            }
            this.inScroll = false;
            this.FullPaint(true);
        }
        /// <summary>
        /// Each middle button press on the control toggles the middle-scroll mode that the paint
        /// handler checks.
        /// </summary>
        private void spellCheckee_MouseDown(object sender, MouseEventArgs e) {
            if (!this.Enabled) {
                return;
            }
            if (sender == this.spellCheckTargetImplementation.Control && e.Button == MouseButtons.Middle) {
                this.middleScroll = !this.middleScroll;
            }
        }
        /// <summary>
        /// A click can move the caret off a held-back word; a left click on the control also ends
        /// scrolling and repaints.
        /// </summary>
        private void spellCheckee_MouseUp(object sender, MouseEventArgs e) {
            if (!this.Enabled) {
                return;
            }
            this.AddExcludedErrorIfUserHasLeftIt();
            if (e.Button == MouseButtons.Left && sender == this.spellCheckTargetImplementation.Control) {
                this.inScroll = false;
                this.FullPaint(true);
            }
        }
        /// <summary>
        /// Marks a scroll as started and repaints at once; a worker thread then signals the end of
        /// the scroll after 200 ms, so the overlay is redrawn once the view settles.
        /// </summary>
        private void spellCheckee_MouseWheel(object sender, MouseEventArgs e) {
            if (!this.Enabled) {
                return;
            }
            this.spellCheckee_Scrolled(this, new ScrolledEventArgs(Orientation.Vertical, false));
            Thread t = new Thread(new ThreadStart(this.DelayScroll));
            t.Start();
        }
        /// <summary>
        /// Repaints only when the text matches the last position update, so underlines are not
        /// drawn at outdated positions while an edit is pending.
        /// </summary>
        private void spellCheckee_Resize(object sender, EventArgs e) {
            if (!this.Enabled) {
                return;
            }
            if (this.spellCheckTargetImplementation.Text == this.lastReevaluateText) {
                this.FullPaint(true);
            }
        }
        /// <summary>
        /// inScroll stays true until an event reports the end of the scroll.
        /// </summary>
        private void spellCheckee_Scrolled(object sender, ScrolledEventArgs e) {
            if (!this.Enabled) {
                return;
            }
            this.inScroll = !(e.IsScrollEnd);
            this.FullPaint(true);
        }
        /// <summary>
        /// Moves the existing underlines at once and leaves the recheck to the polling delay.
        /// </summary>
        private void spellCheckee_TextChanged(object sender, EventArgs e) {
            if (!this.Enabled) {
                return;
            }
            this.UpdateUnderlinesWithChanges();
            this.PostSpellCheckRequest();
        }
        internal bool CreatedInternally {
            get {
                return this.createdInternally;
            }
        }
        /// <summary>
        /// Turning this on hooks the control and starts checking; turning it off unhooks the
        /// control and clears every underline. Setting the current value again does nothing.
        /// </summary>
        public bool Enabled {
            get {
                return this.enabled;
            }
            set {
                if (this.enabled != value) {
                    this.enabled = value;
                    if (this.enabled) {
                        this.EnableWatching();
                    } else {
                        this.DisableWatching();
                    }
                }
            }
        }
        public bool IsDipsosed {
            get {
                return this.isDisposed;
            }
        }
        public UnderlinedErrorCollection UnderlinedErrors {
            get {
                return this.underlinedErrors;
            }
        }
    }
}
