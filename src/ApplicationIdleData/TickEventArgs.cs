/*
 * Carries one flag with a tick event, telling handlers whether the tick falls within the warning
 * period.
 */
using System;

namespace galmeRo.mSecure.ApplicationIdleData
{
    public class TickEventArgs: EventArgs
    {
        bool _IsWarnPeriod;

        public TickEventArgs(bool isWarnPeriod)
        {
            _IsWarnPeriod = isWarnPeriod;
        }

        public bool IsWarnPeriod
        {
            get { return _IsWarnPeriod; }
        }
    }
}
