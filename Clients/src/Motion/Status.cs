/*
 * Holds one snapshot of the motion controller: a list of IO bits, five axis statuses and some
 * flags. The constructor creates one IOBit per index below IOBit.MaxKMotionIO and gives each axis
 * a fixed set of limit switch definitions. Update merges a newer snapshot into an existing one in
 * place, so code that holds this instance's axis or bit objects sees the new values, and then
 * marks the snapshot fresh. Update indexes the incoming bit list by this list's positions, so both
 * instances are expected to come from this constructor.
 */
using Clients.Motion.Axes;
using ClientsShared.Motion.Models;
using System.Collections.Generic;
using static Clients.Motion.Axes.AxisLimitSwitch;

namespace Clients.Motion
{
    public class Status
    {
        public Status()
        {
            // Bits.
            IOBits = new List<IOBit>();
            // Each index is cast to MotionBits, so the bit at position i carries enum value i.
            // Update depends on this alignment when it copies bits by position.
            for (var i = 0; i < IOBit.MaxKMotionIO; i++)
            {
                IOBits.Add(new IOBit((MotionBits)i));
            }
            // Axes state
            Gantry = new AxisStatus();
            Height = new AxisStatus();
            Tray1 = new AxisStatus();
            Tray2 = new AxisStatus();
            Volume = new AxisStatus();

            // Gantry is the only axis whose switch is NormallyOn; every other switch here is
            // NormallyOff.
            Gantry.LimitSwitches = new List<AxisLimitSwitch>
            {
                new AxisLimitSwitch{ LimitName="Gantry limit",LimitBit=MotionBits.GantryLimit,Polarity=DefaultPolarity.NormallyOn },
            };
            // Height and Volume both watch the height and volume limit bits, in opposite order, so
            // each axis lists its own limit first.
            Height.LimitSwitches = new List<AxisLimitSwitch>
            {
                new AxisLimitSwitch{ LimitName="Height limit", LimitBit = MotionBits.HeightLimit ,Polarity= DefaultPolarity.NormallyOff },
                new AxisLimitSwitch{ LimitName="Volume limit", LimitBit = MotionBits.VolumeLimit, Polarity=DefaultPolarity.NormallyOff }, // For volume idle move.
            };
            Volume.LimitSwitches = new List<AxisLimitSwitch>
            {
                new AxisLimitSwitch{ LimitName="Volume limit", LimitBit = MotionBits.VolumeLimit, Polarity=DefaultPolarity.NormallyOff },
                new AxisLimitSwitch{ LimitName="Height limit", LimitBit = MotionBits.HeightLimit ,Polarity= DefaultPolarity.NormallyOff }, // For volume safe move.
            };
            // Tray min/max names are deliberately paired with the Max/Min bits swapped.
            Tray1.LimitSwitches = new List<AxisLimitSwitch>
            {
                // Tray 1 and 2 are flipped because we use negative distance instead of positive.
                new AxisLimitSwitch{ LimitName="Tray 1 min limit", LimitBit=MotionBits.Tray1LimitMax, Polarity = DefaultPolarity.NormallyOff },
                new AxisLimitSwitch{ LimitName="Tray 1 max limit", LimitBit=MotionBits.Tray1LimitMin, Polarity = DefaultPolarity.NormallyOff },
            };
            // Same Max/Min swap as Tray1: the min-named switch reads the Max bit.
            Tray2.LimitSwitches = new List<AxisLimitSwitch>
            {
                new AxisLimitSwitch{ LimitName="Tray 2 min limit", LimitBit=MotionBits.Tray2LimitMax, Polarity = DefaultPolarity.NormallyOff },
                new AxisLimitSwitch{ LimitName="Tray 2 max limit", LimitBit=MotionBits.Tray2LimitMin, Polarity = DefaultPolarity.NormallyOff },
            };
        }

        // Motion axes
        public AxisStatus Gantry { get; set; }

        public AxisStatus Height { get; set; }

        public List<IOBit> IOBits { get; set; }

        /// <summary>
        /// Update copies IsCoffLoaded from the newer snapshot, but IsFresh is set to true there
        /// rather than copied.
        /// </summary>
        public bool IsCoffLoaded { get; set; }
        public bool IsFresh { get; set; }

        public StopImmediateMode StopImmediateState { get; set; }

        public AxisStatus Tray1 { get; set; }

        public AxisStatus Tray2 { get; set; }

        public AxisStatus Volume { get; set; }

        /// <summary>
        /// Copies state from a newer snapshot into this one, keeping this instance's axis and bit
        /// objects.
        /// </summary>
        public void Update(Status status)
        {
            // Limit switches are refreshed from the incoming snapshot's bits, not this instance's,
            // which are copied only later in the loop, so switch states reflect the newer
            // readings.
            Gantry.UpdateLimitSwitches(status.IOBits);
            Volume.UpdateLimitSwitches(status.IOBits);
            Height.UpdateLimitSwitches(status.IOBits);
            Tray1.UpdateLimitSwitches(status.IOBits);
            Tray2.UpdateLimitSwitches(status.IOBits);

            Gantry.Update(status.Gantry);
            Volume.Update(status.Volume);
            Height.Update(status.Height);
            Tray1.Update(status.Tray1);
            Tray2.Update(status.Tray2);

            // The loop is bounded by this list's count. If the incoming list is shorter, indexing
            // it throws ArgumentOutOfRangeException before the flags below are copied.
            for (var i = 0; i < IOBits.Count; i++)
            {
                IOBits[i].IsEnabled = status.IOBits[i].IsEnabled;
                IOBits[i].Direction = status.IOBits[i].Direction;
            }

            IsCoffLoaded = status.IsCoffLoaded;
            StopImmediateState = status.StopImmediateState;

            // Set only after every copy succeeds, so an exception earlier in Update leaves IsFresh
            // unchanged.
            IsFresh = true;
        }
    }
}
