// Stand-in for the host's date and time box: a text box whose Value is the date and time typed.
using System;
using System.Windows;

namespace BelveNex.Plugins.UI.WPF.Controls
{
    public class DateTimeBox : System.Windows.Controls.TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(DateTime),
            typeof(DateTimeBox), new FrameworkPropertyMetadata(DateTime.MinValue, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((DateTimeBox)d).Text = ((DateTime)e.NewValue).ToString("g")));

        public DateTime Value
        {
            get { return (DateTime)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            DateTime value;
            if (DateTime.TryParse(Text, out value))
                Value = value;
            else
                Text = Value.ToString("g");
        }
    }

    /// <summary>Stand-in for the host's date and time expression box: the date and time as text.</summary>
    public class ExpressionDateTime : System.Windows.Controls.TextBox
    {
        public string Expression
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>Shows the present date and time.</summary>
        public void Reset()
        {
            Text = DateTime.Now.ToString("g");
        }
    }
}
