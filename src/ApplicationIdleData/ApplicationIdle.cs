using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

namespace galmeRo.mSecure.ApplicationIdleData
{
    /// <summary>
    /// Whether a warning period comes before the idle event.
    /// </summary>
    public enum WarnSettings
    {
        Off
    }

    /// <summary>
    /// Watches the application's keyboard and mouse input through a message filter, and raises
    /// IdleAsync on a timer thread once no input has come for IdleTime.
    /// </summary>
    public class ApplicationIdle : Component, IMessageFilter
    {
        #region Fields

        private readonly object stateLock = new object();
        private System.Threading.Timer timer;
        private DateTime lastInput;
        private bool idleRaised;

        #endregion

        #region Properties

        public TimeSpan IdleTime { get; set; }

        public TimeSpan TickInterval { get; set; }

        public TimeSpan WarnTime { get; set; }

        public WarnSettings WarnSetting { get; set; }

        public bool IsRunning
        {
            get { return timer != null; }
        }

        #endregion

        /// <summary>
        /// Raised off the UI thread; handlers marshal to the UI themselves.
        /// </summary>
        public event EventHandler IdleAsync;

        #region Public methods

        public void Start()
        {
            Stop();
            lock (stateLock)
            {
                lastInput = DateTime.Now;
                idleRaised = false;
            }
            Application.AddMessageFilter(this);
            timer = new System.Threading.Timer(onTick, null, TickInterval, TickInterval);
        }

        public void Stop()
        {
            if (timer != null)
            {
                Application.RemoveMessageFilter(this);
                timer.Dispose();
                timer = null;
            }
        }

        /// <summary>
        /// Keyboard and mouse messages count as input; no message is consumed.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            const int WM_KEYFIRST = 0x100, WM_KEYLAST = 0x109, WM_MOUSEFIRST = 0x200, WM_MOUSELAST = 0x20E;
            if ((m.Msg >= WM_KEYFIRST && m.Msg <= WM_KEYLAST) || (m.Msg >= WM_MOUSEFIRST && m.Msg <= WM_MOUSELAST))
            {
                lock (stateLock)
                {
                    lastInput = DateTime.Now;
                    idleRaised = false;
                }
            }
            return false;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Raises IdleAsync once per idle period.
        /// </summary>
        private void onTick(object state)
        {
            lock (stateLock)
            {
                if (idleRaised || DateTime.Now - lastInput < IdleTime)
                {
                    return;
                }
                idleRaised = true;
            }
            EventHandler handler = IdleAsync;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Stop();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
