/*
 * Holds the wake-up values that Hibernate and Suspend steps share while a step is edited. The
 * constructor reads the values from the step's parameters and uses the present time when no stored
 * wake-up time parses. The properties change the values, and Save writes back only the ones the
 * chosen mode uses. TimePickerType has two radio views, IsDelay and IsTime, which its setter keeps
 * in step through notifications. The wake-up time is stored as round-trip text so that its kind
 * survives a save and reload.
 */
using System;
using System.Globalization;
using BelveNex.Plugins.SystemPlugin.Actions;
using BelveNex.Plugins.SystemPlugin.Actions.Run;

namespace BelveNex.Plugins.SystemPlugin.Binders.Computer
{
    /// <summary>
    /// The values shared by the Hibernate and Suspend steps: whether and when the computer wakes up.
    /// </summary>
    public abstract class WakeUpBinder : ActivityBinder
    {
        #region Fields

        bool mIsWakeUp;
        TimePickerType mTimePickerType;
        string mTime;
        TimeScaleType mTimeScale;
        /// <summary>
        /// Held as a DateTime, unlike the delay in mTime, which stays text; the constructor and
        /// Save convert it through round-trip formatting.
        /// </summary>
        DateTime mWakeUpTime;
        bool mIgnoreStep;
        bool mForce;

        #endregion

        #region Constructor

        protected WakeUpBinder(AmlParam parameters)
        {
            mIsWakeUp = parameters.GetBoolean("WAKEUP");
            // TimePickerType.TimeDelay equals Delay, so a value of TimeDelay counts as Delay
            // everywhere in this class, and IsDelay reports true for it.
            mTimePickerType = parameters.GetEnum<TimePickerType>("TIMEPICKER", true);
            mTime = parameters.GetString("TIME");
            mTimeScale = parameters.GetEnum<TimeScaleType>("TIMESCALE", true);
            // A step with no wake-up time yet offers the present time.
            if (!DateTime.TryParse(parameters.GetString("WAKEUPTIME"), CultureInfo.InvariantCulture,
                DateTimeStyles.RoundtripKind, out mWakeUpTime))
                mWakeUpTime = DateTime.Now;
            mIgnoreStep = parameters.GetBoolean("IGNORESTEP");
            mForce = parameters.GetBoolean("FORCE");
        }

        #endregion

        #region Properties

        public bool IsWakeUp
        {
            get { return mIsWakeUp; }
            set { SetProperty(ref mIsWakeUp, value); }
        }

        public TimePickerType TimePickerType
        {
            get { return mTimePickerType; }
            set
            {
                // IsDelay and IsTime are computed from this field, so both are notified each time
                // it is set.
                SetProperty(ref mTimePickerType, value);
                OnPropertyChanged("IsDelay");
                OnPropertyChanged("IsTime");
            }
        }

        /// <summary>rdbDelay: wakes up after the delay in Time and TimeScale.</summary>
        public bool IsDelay
        {
            get { return mTimePickerType == TimePickerType.Delay; }
            // Only a true value acts, so clearing one radio binding never changes the mode.
            set { if (value) TimePickerType = TimePickerType.Delay; }
        }

        /// <summary>rdbtime: wakes up at WakeUpTime.</summary>
        public bool IsTime
        {
            get { return mTimePickerType == TimePickerType.Time; }
            set { if (value) TimePickerType = TimePickerType.Time; }
        }

        public string Time
        {
            get { return mTime; }
            set { SetProperty(ref mTime, value); }
        }

        public TimeScaleType TimeScale
        {
            get { return mTimeScale; }
            set { SetProperty(ref mTimeScale, value); }
        }

        /// <summary>
        /// When no stored time parsed, this holds the moment the binder was created.
        /// </summary>
        public DateTime WakeUpTime
        {
            get { return mWakeUpTime; }
            set { SetProperty(ref mWakeUpTime, value); }
        }

        public bool IgnoreStep
        {
            get { return mIgnoreStep; }
            set { SetProperty(ref mIgnoreStep, value); }
        }

        public bool Force
        {
            get { return mForce; }
            set { SetProperty(ref mForce, value); }
        }

        #endregion

        #region Save

        /// <summary>Writes the wake-up values only when the computer wakes up, and then only those of
        /// the chosen way (delay or time).</summary>
        public override void Save(AmlParam parameters, object pane)
        {
            parameters.Set("WAKEUP", mIsWakeUp, false);
            // With wake-up off, TIMEPICKER, TIME, TIMESCALE and WAKEUPTIME are not written, though
            // the fields keep what was loaded or typed.
            if (mIsWakeUp)
            {
                parameters.Set("TIMEPICKER", mTimePickerType);
                if (mTimePickerType == TimePickerType.Delay)
                {
                    parameters.Set("TIME", mTime, false);
                    parameters.Set("TIMESCALE", mTimeScale);
                }
                else
                {
                    // The "o" format with the invariant culture pairs with the constructor's
                    // TryParse using RoundtripKind. For example, a Local time is written with its
                    // offset and reads back as Local, and a UTC time ends in Z and reads back as
                    // UTC.
                    parameters.Set("WAKEUPTIME", mWakeUpTime.ToString("o", CultureInfo.InvariantCulture));
                }
            }
            // IGNORESTEP and FORCE are written whether or not the computer wakes up.
            parameters.Set("IGNORESTEP", mIgnoreStep, false);
            parameters.Set("FORCE", mForce, false);
        }

        #endregion
    }
}
