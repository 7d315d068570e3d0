/*
 * An X-axis tab that binds to the passed chart config model. The Min and Max boxes are loaded
 * from, and saved to, one of three limit pairs picked by BaseOnUnit: Time uses X0, Volume uses X1
 * and ColumnVolume uses X2. Save copies the result into the target model and then has the
 * data-change handler update the axis. BaseOnConvert links the enum to radio buttons, each
 * identified by an integer ConverterParameter.
 */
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
            // The Min and Max boxes show the fixed limits of the basis in use.
            switch (vm.BaseOnUnit)
            {
                case AxialXTypeEnum.Time:
                    xminDoubleUpDown.Value = vm.X0minValue;
                    xmaxDoubleUpDown.Value = vm.X0maxValue;
                    break;
                case AxialXTypeEnum.Volume:
                    xminDoubleUpDown.Value = vm.X1minValue;
                    xmaxDoubleUpDown.Value = vm.X1maxValue;
                    break;
                case AxialXTypeEnum.ColumnVolume:
                    xminDoubleUpDown.Value = vm.X2minValue;
                    xmaxDoubleUpDown.Value = vm.X2maxValue;
                    break;
            }
        }

        #region ICustomizeView Members

        public void Save(ChartConfigViewModel vmodel)
        {
            // The auto flag and the unit base are copied, and the Min and Max boxes become the
            // fixed limits of the basis chosen on this tab.
            vmodel.IsXAuto = vm.IsXAuto;
            vmodel.BaseOnUnit = vm.BaseOnUnit;           
            // A cleared box is null and is saved as 0.
            double min = xminDoubleUpDown.Value.GetValueOrDefault();
            double max = xmaxDoubleUpDown.Value.GetValueOrDefault();
            switch (vm.BaseOnUnit)
            {
                case AxialXTypeEnum.Time:
                    vmodel.X0minValue = min;
                    vmodel.X0maxValue = max;
                    break;
                case AxialXTypeEnum.Volume:
                    vmodel.X1minValue = min;
                    vmodel.X1maxValue = max;
                    break;
                case AxialXTypeEnum.ColumnVolume:
                    vmodel.X2minValue = min;
                    vmodel.X2maxValue = max;
                    break;
            }
            // Runs only after the new limits are written into vmodel, and in this order: first the
            // exchange, then the restriction.
            _dataChange.ExchangeXaxisValue();
            _dataChange.AddXAxisRestriction();            
        }
        #endregion
    }
    #region Convert
    /// <summary>
    /// Convert parses the bound value as an AxialXTypeEnum name and returns true when its integer
    /// equals the parameter. For example, with parameter "2" and a value whose enum integer is 2,
    /// it returns true; null gives false. The parameter must be an integer string, or int.Parse
    /// throws.
    /// </summary>
    public class BaseOnConvert : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return false;
            int k = int.Parse(parameter.ToString());
            var basis = (AxialXTypeEnum)Enum.Parse(typeof(AxialXTypeEnum), value.ToString());
            return k == (int)basis;          
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value != null)
            {
                int k = int.Parse(parameter.ToString());

                bool flag = bool.Parse(value.ToString());
                // Only a button that turns on writes its enum value back. Unchecking returns
                // DoNothing, so the button being cleared does not overwrite the new choice.
                if (flag) return (AxialXTypeEnum)k;
            }
            return Binding.DoNothing;
        }
    }
    #endregion
}
