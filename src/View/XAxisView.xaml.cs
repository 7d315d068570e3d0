using System.Windows.Controls;
using CDSystem.Chart.ViewModel;
using Xceed.Wpf.Toolkit;
using System;
using System.Globalization;
using System.Windows.Data;
using CDSystem.Parameter;
using System.Windows;
using CDSystem.Chart.Interfaces;

namespace CDSystem.Chart.View
{
    /// <summary>
    /// XAxisView.xaml 的交互逻辑
    /// </summary>
    public partial class XAxisView :ICustomizeView
    {
        private IDataModelChange _dataChange;
        private ChartConfigViewModel vm;

        public XAxisView()
        {
            InitializeComponent();          
        }

        public XAxisView(ChartConfigViewModel cmodel, IDataModelChange dataChange):this()
        {
            DataContext = cmodel;
            vm = cmodel;
           _dataChange = dataChange;
        }

        #region ICustomizeView Members

        public void Save(ChartConfigViewModel vmodel)
        {
            // Only the auto flag and the unit base are copied; the Min and Max boxes are not bound
            // to the model.
            vmodel.IsXAuto = vm.IsXAuto;
            vmodel.BaseOnUnit = vm.BaseOnUnit;           
            // The axis values are exchanged before the restriction is added, so the restriction is
            // built on the exchanged axis.
            _dataChange.ExchangeXaxisValue();
            _dataChange.AddXAxisRestriction();            
        }
        #endregion
    }
    #region Convert
    public class BaseOnConvert : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return false;
            // parameter must be an integer string holding the enum value of the button; value is
            // parsed by name, so it must be a defined AxialXTypeEnum name or number.
            int k = int.Parse(parameter.ToString());
            var gbu = (AxialXTypeEnum)Enum.Parse(typeof(AxialXTypeEnum), value.ToString());
            return k == (int)gbu;          
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value != null)
            {
                int k = int.Parse(parameter.ToString());

                bool flag = bool.Parse(value.ToString());
                // Only the button that becomes checked writes back; an unchecked button returns
                // DoNothing so it does not overwrite the choice of the other button.
                if (flag) return (AxialXTypeEnum)k;
            }
            return Binding.DoNothing;
        }
    }
    #endregion
}
