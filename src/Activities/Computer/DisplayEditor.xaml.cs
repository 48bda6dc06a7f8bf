/*
 * Property pane that the ActivityPresentation attribute ties to DisplayActivity. It fills combo
 * boxes with display options from DisplayBase, shows current settings read from DisplayClient, and
 * lets a slider pick width and height pairs. ActivityChanging relies on ActivityChanged having
 * stored the DisplayBinder first. The test button converts the combo texts to numbers, passes them
 * to RuntimeResolution and, unless the user confirms, hands the earlier values to CResolution.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Resources;
using System.Collections.Generic;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins.UI.WPF.Controls;
using BelveNex.Plugins.SystemPlugin.Display;
using BelveNex.Plugins.SystemPlugin.Activities.Computer;
using BelveNex.Plugins.SystemPlugin.Binders.Computer;

namespace BelveNex.Plugins.SystemPlugin.UI.Activities.Computer
{
    [ActivityPresentation(Presents = typeof(DisplayActivity))]
    public partial class DisplayEditor : ActivityPropertyPane
    {
        public DisplayEditor()
        {
            InitializeComponent();
            // The editor is its own DataContext until ActivityChanged replaces it with the binder;
            // while it is, reading Binder throws an InvalidCastException.
            DataContext = this;

            //events
            ActivityChanged += new ActivityChangedEventHandler(DisplayEditor_ActivityChanged);
            ActivityChanging += new ActivityChangingEventHandler(DisplayEditor_ActivityChanging);
            ActivityValidating += new ActivityValidateEventHandler(DisplayEditor_ActivityValidating);

            cmbColorDepth.ItemsSource = DisplayBase.GetAllBit();
            cmbDisplayFrequency.ItemsSource = DisplayBase.GetAllFrequency();
            cmbWidth.ItemsSource = DisplayBase.GetAllWidth();
            cmbHeight.ItemsSource = DisplayBase.GetAllHeight();
            cmbDisplayDevice.ItemsSource = DisplayBase.GetAllDevice();
            // The three labels show values read now from DisplayClient; they are refreshed again
            // only when the user confirms a test in DisplayButton_Click.
            Resolution.Content = DisplayClient.Width() + " x " + DisplayClient.Height();
            Color.Content = DisplayClient.bit() + " bits";
            Frequency.Content = DisplayClient.Frequency() + " Hz";

            sliResolution.Minimum = 0;
            // The slider runs from 0 to DisplayBase.TotalWidth(), and each value n selects entry n
            // - 1 of myWidth and myHeight in sliResolution_ValueChanged.
            sliResolution.Maximum = DisplayBase.TotalWidth();       
        }

        #region PropertyChangedClass----------------------------------------------

        private string _message = null;
        private int _currentSliderValue = 0;

        public string Message
        {
            get { return _message; }
            set
            {
                _message = value;
                OnPropertyChanged("Message");
            }
        }

        public int CurrentSliderValue
        {
            get { return _currentSliderValue;}
            set
            {
                _currentSliderValue = value;
                OnPropertyChanged("CurrentSliderValue");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler temp = PropertyChanged;
            if (temp != null)
            {
                temp(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region myList--------

        /// <summary>
        /// These lists are filled by field initializers before the constructor body runs and are
        /// read with the same index, so entry i of each forms one width and height pair.
        /// </summary>
        public List<string> myHeight = DisplayBase.GetHeight();
        public List<string> myWidth = DisplayBase.GetWidth();

        #endregion

        public DisplayBinder Binder
        {
            get { return (DisplayBinder)DataContext; }
            set { DataContext = value; }
        }

        #region ActivityValidating

        void DisplayEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // IsValid starts false so that any early return below leaves the activity invalid; the
            // checks run in order and stop at the first combo box whose text is empty, so only
            // that field's resource message is passed to Validate.
            args.IsValid = false;
            if (!Validate(cmbColorDepth,
                !string.IsNullOrEmpty(cmbColorDepth.Text),
                BelveNex.Resources.Plugins.SystemPlugin.R.ErrorColorDepthEmpty)) return;
            if (!Validate(cmbDisplayFrequency,
                 !string.IsNullOrEmpty(cmbDisplayFrequency.Text),
                BelveNex.Resources.Plugins.SystemPlugin.R.ErrorDisplayFrequencyEmpty)) return;
            if (!Validate(cmbWidth,
                !string.IsNullOrEmpty(cmbWidth.Text),
                BelveNex.Resources.Plugins.SystemPlugin.R.ErrorWidthEmpty)) return;
            if (!Validate(cmbHeight,
                !string.IsNullOrEmpty(cmbHeight.Text), 
                BelveNex.Resources.Plugins.SystemPlugin.R.ErrorHeightEmpty)) return;
            if (!Validate(cmbDisplayDevice,
                !string.IsNullOrEmpty(cmbDisplayDevice.Text),
                BelveNex.Resources.Plugins.SystemPlugin.R.ErrorDisplayDeviceEmpty)) return;
            args.IsValid = true;
        }

        #endregion

        #region ActivityChanging

        void DisplayEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // Save gets the event's Parameters and this editor, and uses the binder stored by
            // ActivityChanged.
            Binder.Save(args.Parameters, this);
        }

        #endregion

        #region ActivityChanged

        void DisplayEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // With as, a binder of another type yields null, which then becomes the DataContext.
            Binder = args.Binder as DisplayBinder;
            dataExpander.IsExpanded = true;

        }

        #endregion
        
        private void DisplayButton_Click(object sender, RoutedEventArgs e)
        {

            List<string> deviceNames = DisplayBase.DeviceName();
            bool deviceFound=false;
            string deviceName = cmbDisplayDevice.Text;
           // The loop has no break, so it scans every name returned by DisplayBase.DeviceName();
           // deviceFound ends true if any one equals the combo box text exactly, case included.
           for (int j = 0; j < deviceNames.Count; j++)
              {
                  if (deviceName.Equals(deviceNames[j]))
                  {
                      deviceFound = true;
                  }
              }
              if (deviceFound)
              {
                // The current settings are captured before the test so that, if the user answers
                // No, they can be handed to CResolution.
                string previousBits = DisplayClient.bit();
                string previousFrequency = DisplayClient.Frequency();
                string previousWidth = DisplayClient.Width();
                string previousHeight = DisplayClient.Height();
              MessageBox.Show(string.Format(BelveNex.Resources.Plugins.SystemPlugin.R.DisplayTestButtonFormatString,
                                           Environment.NewLine), "Information", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                  try
                  {
                      // Convert.ToInt32 throws on empty or non-numeric text, such as a width of
                      // "abc", which lands in the catch below and shows the DisplayTestNotSport
                      // message instead.
                      new RuntimeResolution(Convert.ToInt32(cmbWidth.Text),
                                                                    Convert.ToInt32(cmbHeight.Text),
                                                                    Convert.ToInt32(cmbColorDepth.Text),
                                                                    Convert.ToInt32(cmbDisplayFrequency.Text));
                      if (MessageBox.Show(BelveNex.Resources.Plugins.SystemPlugin.R.DisplayTestconfirmation, "Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                      {
                          Resolution.Content = DisplayClient.Width() + " x " + DisplayClient.Height();
                          Color.Content = DisplayClient.bit() + " bits";
                          Frequency.Content = DisplayClient.Frequency() + " Hz";
                      }
                      else
                      {
                          // Reached only when the user does not answer Yes; the labels then keep
                          // showing the values from before the test.
                          new CResolution(Convert.ToInt32(previousWidth),
                                                               Convert.ToInt32(previousHeight),
                                                              Convert.ToInt32(previousBits),
                                                              Convert.ToInt32(previousFrequency));
                      }
                  }
                  catch (Exception)
                  {
                      MessageBox.Show(BelveNex.Resources.Plugins.SystemPlugin.R.DisplayTestNotSport, "Information", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                  }
              }
              else
              {
                  MessageBox.Show(BelveNex.Resources.Plugins.SystemPlugin.R.DisplayTestNotSport, "Information", MessageBoxButton.OK, MessageBoxImage.Asterisk);
              }                
        }

        private void sliResolution_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {       
            string sliderValue = e.NewValue.ToString();
            try
            {
                // Example: a slider value of 3 gives "3", index 2, and the third entries of
                // myWidth and myHeight; a value of 0 gives index -1, and a non-integral value such
                // as 2.5 makes Convert.ToInt32 throw on the string, so either is caught and both
                // combo texts stay as they were.
                cmbWidth.Text = myWidth[Convert.ToInt32(sliderValue) - 1];             
                cmbHeight.Text = myHeight[Convert.ToInt32(sliderValue) - 1];    
            }
            catch (Exception )
            {
            }
        }

    }
}
