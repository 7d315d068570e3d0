/*
 * A tab page that edits the chart's text items directly in the collection it is given. Picking an
 * item loads its text into the edit box, one button writes the box back to the item, and another
 * removes the item, so Save has nothing left to copy.
 */
using CDSystem.Chart.Interfaces;
using CDSystem.Chart.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Windows.Data;
using System.Windows.Media.Effects;
using System.Collections.ObjectModel;


namespace CDSystem.Chart.View
{
    /// <summary>
    /// EditTextView.xaml 的交互逻辑
    /// </summary>
    public partial class EditTextView : UserControl,ICustomizeView
    {
        private ObservableCollection<TextViewModel> model;
        /// <summary>
        /// The item last picked in the list; the change and delete buttons do nothing until one is
        /// picked.
        /// </summary>
        private TextViewModel selectTextModel; 
        public EditTextView()
        {
            InitializeComponent();
        }
        public EditTextView(ObservableCollection<TextViewModel> _model, IDataModelChange dataChange)
            : this()
        {
            model = _model;
            this.DataContext = _model;
        }

        private void textsList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems == null || e.AddedItems.Count == 0) return;
            selectTextModel = (TextViewModel)(e.AddedItems[0]);
            editTextBox.Text = selectTextModel.TextContent;
        }

        private void ChangeText(object sender, RoutedEventArgs e)
        {
            if (selectTextModel != null)
            {
                selectTextModel.TextContent = editTextBox.Text;
            }
        }

        private void DeleteText(object sender, RoutedEventArgs e)
        {
            if(selectTextModel != null)
            { 
                editTextBox.Text = "";
                model.Remove(selectTextModel);
            }
        }

        public void Save(ChartConfigViewModel vmodel)
        {

        }
    }

    /// <summary>
    /// Turns a bound value into a flag: any non-null value gives true and null gives false. Binding
    /// back is not supported.
    /// </summary>
    public class SelectTextItem : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null) return false;
            else
                return true;
        }
        public object ConvertBack(object value, Type targetType, object parameter,System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
