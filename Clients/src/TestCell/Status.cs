/*
 * Extends a status snapshot with a freshness flag and a thermal runaway event. Update copies every
 * field of a new snapshot and raises EnteredThermalRunaway when its ErrorList reports
 * HeatOverTemp; only then does it set IsFresh.
 */
using System;
using ClientsShared.TestCell.Models.Status;

namespace Clients.TestCell
{
    public class Status : StatusModel
    {
        public event EventHandler EnteredThermalRunaway;

        public bool IsFresh { get; set; }

        public void Update(StatusModel status)
        {
            this.CurrentOperation = status.CurrentOperation;
            this.SensorBottom = status.SensorBottom;
            this.SensorTop = status.SensorTop;
            this.SensorType = status.SensorType;
            this.Temperature = status.Temperature;
            this.Test = status.Test;
            this.Pid = status.Pid;
            this.InitList = status.InitList;
            this.ErrorList = status.ErrorList;

            CheckStatusErrorFlags();
            IsFresh = true;
        }

        protected virtual void OnEnteredThermalRunaway(EventArgs e)
        {
            EnteredThermalRunaway?.Invoke(this, e);
        }

        /// <summary>
        /// Raises the event on each update that carries the flag, not just the first, so handlers
        /// may run many times during one runaway.
        /// </summary>
        private void CheckStatusErrorFlags()
        {
            if (this.ErrorList.HeatOverTemp)
            {
                OnEnteredThermalRunaway(EventArgs.Empty);
            }
        }
    }
}
