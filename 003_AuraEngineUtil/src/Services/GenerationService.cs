/*
 * Turns a count of ticks into a progress percentage from 0 to 100 and raises
 * PercentProgressChanged only when that percentage actually changes. Reset sets MaxTicks to 1, and
 * the tick count is divided by MaxTicks on each increment.
 */
using System;
using System.Threading;

namespace Aura.Engine.Util.Services
{
    public class GenerationService
    {
        int _percentProgress;
        public int PercentProgress
        {
            get => _percentProgress;
            private set
            {
                if (_percentProgress == value) return;
                _percentProgress = value;
                // The handler is copied to a local so that an unsubscribe between the null check
                // and the call cannot leave a null delegate to invoke.
                var handler = PercentProgressChanged;
                if (handler == null) return;
                handler(this, value);
            }
        }
        public event EventHandler<int> PercentProgressChanged;

        int _tick;
        public int Tick
        {
            get => _tick;
            private set => _tick = value;
        }
        public virtual void IncrementTick()
        {
            Interlocked.Increment(ref _tick);
            // Integer division truncates, so with MaxTicks 3 the first tick gives 100 / 3 = 33.
            // The clamp below holds the value at 100 when ticks run past MaxTicks.
            int percent = Tick * 100 / MaxTicks;
            if (percent > 100) percent = 100;
            if (percent != PercentProgress) PercentProgress = percent;
        }
        public virtual void ToMaxPercentProgress()
        {
            PercentProgress = 100;
        }
        public void ResetTick() => Tick = 0;

        public int MaxTicks { get; set; }

        public GenerationService()
        {
            Reset();
        }
        public void Reset()
        {
            Tick = 0;
            MaxTicks = 1;
        }
    }
}
