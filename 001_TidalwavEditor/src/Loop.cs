/*
 * Holds a loop's sample range, clamping the start to zero or more and the end to at least the
 * current start.
 */
using System;

namespace Tidalwav.Editor
{
    internal class Loop
    {
        long _startSample;
        long _endSample;

        public long StartSample
        {
            get { return _startSample; }
            set { _startSample = Math.Max(value, 0); }
        }

        public long EndSample
        {
            get { return _endSample; }
            // The clamp uses the start as it is now, so set StartSample first; setting it later
            // never re-checks the end.
            set { _endSample = Math.Max(value, _startSample); }
        }
    }
}
