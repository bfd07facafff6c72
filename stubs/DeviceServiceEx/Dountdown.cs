// Stands in for the device library's countdown timer (DeviceServiceEx.Dountdown).
using System.Threading;
using DeviceServiceEx.NetWork.ReceiveEvent;

namespace DeviceServiceEx
{
    /// <summary>One-shot countdown in seconds; Start restarts it, TimeElapsedComplete fires once on expiry.</summary>
    public class Dountdown
    {
        private readonly object sync = new object();
        private readonly int seconds;
        private Timer timer;
        private int run;

        public object[] ActionEventArgs { get; set; }
        public event DountdownEventArgs TimeElapsedComplete;

        public Dountdown(int seconds)
        {
            this.seconds = seconds;
        }

        public void Start()
        {
            lock (sync)
            {
                timer?.Dispose();
                int mine = ++run;
                timer = new Timer(s => Elapsed(mine), null, seconds * 1000, Timeout.Infinite);
            }
        }

        /// <summary>Starts and keeps the arguments for the expiry handler.</summary>
        public void Start(params object[] args)
        {
            ActionEventArgs = args;
            Start();
        }

        public void Stop()
        {
            lock (sync)
            {
                run++;
                timer?.Dispose();
                timer = null;
            }
        }

        public void ClearActionEventArgs()
        {
            ActionEventArgs = null;
        }

        private void Elapsed(int mine)
        {
            lock (sync)
            {
                if (mine != run) return;
                run++;
            }
            TimeElapsedComplete?.Invoke(ActionEventArgs);
        }
    }
}
