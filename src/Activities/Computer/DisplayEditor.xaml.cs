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
            DataContext = this;

            //events
            ActivityChanged += new ActivityChangedEventHandler(Binder_ActivityChanged);
            ActivityChanging += new ActivityChangingEventHandler(Binder_ActivityChanging);
            ActivityValidating += new ActivityValidateEventHandler(Binder_ActivityValidating);

            cmbColorDepth.ItemsSource = DisplayBase.GetAllBit();
            cmbDisplayFrequency.ItemsSource = DisplayBase.GetAllFrequency();
            cmbWidth.ItemsSource = DisplayBase.GetAllWidth();
            cmbHeiht.ItemsSource = DisplayBase.GetAllHeight();
            cmbDisplayDevice.ItemsSource = DisplayBase.GetAllDevice();
            Resolution.Content = DisplayClient.Width() + " x " + DisplayClient.Height();
            Color.Content = DisplayClient.bit() + " bits";
            Frequency.Content = DisplayClient.Frequency() + " Hz";

            sliVolumeScale.Minimum = 0;
            sliVolumeScale.Maximum = DisplayBase.TotalWidth();       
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

        public List<string> myHeight = DisplayBase.GetHeight();
        public List<string> myWidht = DisplayBase.GetWidth();

        #endregion

        public DisplayBinder Binder
        {
            get { return (DisplayBinder)DataContext; }
            set { DataContext = value; }
        }

        #region ActivityValidating

        void Binder_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            args.IsValid = false;
            if (!Validate((IValidatingControl)cmbColorDepth,
                !string.IsNullOrEmpty(cmbColorDepth.Text),
                BelveNex.Resources.Plugins.SystemPlugin.R.ErrorColorDepthEmpty)) return;
            if (!Validate((IValidatingControl)cmbDisplayFrequency,
                 !string.IsNullOrEmpty(cmbDisplayFrequency.Text),
                BelveNex.Resources.Plugins.SystemPlugin.R.ErrorDisplayFrequencyEmpty)) return;
            if (!Validate((IValidatingControl)cmbWidth,
                !string.IsNullOrEmpty(cmbWidth.Text),
                BelveNex.Resources.Plugins.SystemPlugin.R.ErrorWidthEmpty)) return;
            if (!Validate((IValidatingControl)cmbHeiht,
                !string.IsNullOrEmpty(cmbHeiht.Text), 
                BelveNex.Resources.Plugins.SystemPlugin.R.ErrorHeightEmpty)) return;
            if (!Validate((IValidatingControl)cmbDisplayDevice,
                !string.IsNullOrEmpty(cmbDisplayDevice.Text),
                BelveNex.Resources.Plugins.SystemPlugin.R.ErrorDisplayDeviceEmpty)) return;
            args.IsValid = true;
        }

        #endregion

        #region ActivityChanging

        void Binder_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            Binder.Save(args.Parameters, this);
        }

        #endregion

        #region ActivityChanged

        void Binder_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            Binder = args.Binder as DisplayBinder;
            dataExpander.IsExpanded = true;

        }

        #endregion
        
        private void DisplayButton_Click(object sender, RoutedEventArgs e)
        {

            List<string> nameOfDevice = DisplayBase.DeviceName();
            bool check=false;
            string deviceName = cmbDisplayDevice.Text;
           for (int j = 0; j < nameOfDevice.Count; j++)
              {
                  if (deviceName.Equals(nameOfDevice[j]))
                  {
                      check = true;
                  }
              }
              if (check)
              {
                string BitD = DisplayClient.bit();
                string FrequencyD = DisplayClient.Frequency();
                string Widthd = DisplayClient.Width();
                string Heighth = DisplayClient.Height();
              MessageBox.Show(string.Format(BelveNex.Resources.Plugins.SystemPlugin.R.DisplayTestButtonFormatString,
                                           Environment.NewLine), "Information", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                  try
                  {
                      RuntimeResolution r = new RuntimeResolution(Convert.ToInt32(cmbWidth.Text),
                                                                    Convert.ToInt32(cmbHeiht.Text),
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
                          CResolution x = new CResolution(Convert.ToInt32(Widthd),
                                                               Convert.ToInt32(Heighth),
                                                              Convert.ToInt32(BitD),
                                                              Convert.ToInt32(FrequencyD));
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

        private void sliVolumeScale_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {       
            string z = e.NewValue.ToString();
            try
            {
                cmbWidth.Text = myWidht[Convert.ToInt32(z) - 1].ToString();             
                cmbHeiht.Text = myHeight[Convert.ToInt32(z) - 1].ToString();    
            }
            catch (Exception )
            {
            }
        }

    }
}
