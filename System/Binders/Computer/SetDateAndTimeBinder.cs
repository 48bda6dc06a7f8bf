using BelveNex.Plugins.SystemPlugin.Actions;

namespace BelveNex.Plugins.SystemPlugin.Binders.Computer
{
    /// <summary>
    /// Binder of the Set date and time step: the clock is set from an internet time server or to
    /// the date and time of an expression.
    /// </summary>
    public class SetDateAndTimeBinder : ActivityBinder
    {
        #region Fields

        SetDateAndTimeType mSetDateAndTimeType;
        bool mSetTimeServer;
        string mTimeServer;
        string mPort;
        string mExpressionValue;

        #endregion

        #region Constructor

        public SetDateAndTimeBinder(AmlParam parameters)
        {
            mSetDateAndTimeType = parameters.GetEnum<SetDateAndTimeType>("TIMESOURCE", true);
            mSetTimeServer = parameters.GetBoolean("SETTIMESERVER");
            mTimeServer = parameters.GetString("TIMESERVER");
            mPort = parameters.GetString("PORT");
            mExpressionValue = parameters.GetString("DATETIME");
        }

        #endregion

        #region Properties

        public SetDateAndTimeType SetDateAndTimeType
        {
            get { return mSetDateAndTimeType; }
            set
            {
                SetProperty(ref mSetDateAndTimeType, value);
                OnPropertyChanged("IsInternetTime");
                OnPropertyChanged("IsSetTimeTo");
            }
        }

        /// <summary>rdbInternetTime.</summary>
        public bool IsInternetTime
        {
            get { return mSetDateAndTimeType == SetDateAndTimeType.InternetTime; }
            set { if (value) SetDateAndTimeType = SetDateAndTimeType.InternetTime; }
        }

        /// <summary>rdbSpecifiedTime: the clock is set to ExpressionValue.</summary>
        public bool IsSetTimeTo
        {
            get { return mSetDateAndTimeType == SetDateAndTimeType.SetTimeTo; }
            set { if (value) SetDateAndTimeType = SetDateAndTimeType.SetTimeTo; }
        }

        /// <summary>cbsetTimeserver: the clock is synchronized with TimeServer.</summary>
        public bool SetTimeServer
        {
            get { return mSetTimeServer; }
            set { SetProperty(ref mSetTimeServer, value); }
        }

        public string TimeServer
        {
            get { return mTimeServer; }
            set { SetProperty(ref mTimeServer, value); }
        }

        public string Port
        {
            get { return mPort; }
            set { SetProperty(ref mPort, value); }
        }

        /// <summary>The date and time expression of setSystemTime, copied by the editor.</summary>
        public string ExpressionValue
        {
            get { return mExpressionValue; }
            set { SetProperty(ref mExpressionValue, value); }
        }

        #endregion

        #region Save

        /// <summary>Writes the date and time only when the clock is set to it.</summary>
        public override void Save(AmlParam parameters, object pane)
        {
            parameters.Set("TIMESOURCE", mSetDateAndTimeType);
            parameters.Set("SETTIMESERVER", mSetTimeServer, false);
            parameters.Set("TIMESERVER", mTimeServer, false);
            parameters.Set("PORT", mPort, false);
            if (mSetDateAndTimeType == SetDateAndTimeType.SetTimeTo)
                parameters.Set("DATETIME", mExpressionValue, false);
        }

        #endregion
    }
}
