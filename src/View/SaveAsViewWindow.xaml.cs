/*
 * Modal dialog that collects a layout name, a global-or-personal choice and a save-as-default
 * flag. OK copies the controls into the public properties and sets DialogResult, so a caller reads
 * those properties only after ShowDialog returns true.
 */
using System.Windows;

namespace CDSystem.Chart.View
{
    /// <summary>
    /// Interaction logic for SaveAsViewWindow.xaml
    /// </summary>
    public partial class SaveAsViewWindow
    {
        public bool IsGlobal { get; set; } = false;
        public bool IsDefault { get; set; } = false;
        public string LayoutName { get; set; } = string.Empty;

        public SaveAsViewWindow()
        {
            InitializeComponent();            
        }

        /// <summary>
        /// 确认按钮事件
        /// </summary>
        private void OkClick(object sender, RoutedEventArgs e)
        {
            IsGlobal = rbGlobal.IsChecked.Value;
            LayoutName = layoutName.Text;
            IsDefault = cboxSaveDefault.IsChecked.Value;            
            // Setting DialogResult closes the window and makes ShowDialog return true; Cancel only
            // closes, so ShowDialog returns false and the caller ignores the properties.
            DialogResult = true;
        }

        /// <summary>
        /// 取消按钮事件
        /// </summary>
        private void CancelClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        public void Save()
        {           
        }
    }
}
