/*
 * Holds the Display step's device, color depth, refresh rate, width and height while the step is
 * edited. The constructor reads each value from the step's parameters, each property setter
 * changes one through SetProperty, and Save writes all five back under the keys they were read
 * from.
 */
namespace BelveNex.Plugins.SystemPlugin.Binders.Computer
{
    /// <summary>
    /// Binder of the Display step: the display mode to set, each value as its combo box shows it.
    /// </summary>
    public class DisplayBinder : ActivityBinder
    {
        #region Fields

        /// <summary>
        /// All five values are kept as text, and nothing in this class parses or range-checks them,
        /// so a width typed as a number or as an expression is stored unchanged.
        /// </summary>
        string mDisplayDevice;
        string mColorDepth;
        string mFrequency;
        string mWidth;
        string mHeight;

        #endregion

        #region Constructor

        public DisplayBinder(AmlParam parameters)
        {
            mDisplayDevice = parameters.GetString("DEVICE");
            mColorDepth = parameters.GetString("COLORDEPTH");
            mFrequency = parameters.GetString("FREQUENCY");
            mWidth = parameters.GetString("WIDTH");
            mHeight = parameters.GetString("HEIGHT");
        }

        #endregion

        #region Properties

        public string DisplayDevice
        {
            get { return mDisplayDevice; }
            set { SetProperty(ref mDisplayDevice, value); }
        }

        /// <summary>Bits per pixel.</summary>
        public string ColorDepth
        {
            get { return mColorDepth; }
            set { SetProperty(ref mColorDepth, value); }
        }

        /// <summary>Refresh rate in hertz.</summary>
        public string Frequency
        {
            get { return mFrequency; }
            set { SetProperty(ref mFrequency, value); }
        }

        /// <summary>
        /// Backed by mWidth and saved under WIDTH, so the property name differs from both the field
        /// and the key.
        /// </summary>
        public string DisplayWidth
        {
            get { return mWidth; }
            set { SetProperty(ref mWidth, value); }
        }

        public string DisplayHeight
        {
            get { return mHeight; }
            set { SetProperty(ref mHeight, value); }
        }

        #endregion

        #region Save

        /// <summary>
        /// Each key written here matches the one the constructor reads, so loading a saved step
        /// restores the same five values.
        /// </summary>
        public override void Save(AmlParam parameters, object pane)
        {
            parameters.Set("DEVICE", mDisplayDevice, false);
            parameters.Set("COLORDEPTH", mColorDepth, false);
            parameters.Set("FREQUENCY", mFrequency, false);
            parameters.Set("WIDTH", mWidth, false);
            parameters.Set("HEIGHT", mHeight, false);
        }

        #endregion
    }
}
