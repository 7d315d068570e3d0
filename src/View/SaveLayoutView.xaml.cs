/*
 * A layout tab that lists saved chart configurations from CurveConfigBll, filtered by three radio
 * buttons (all, global, personal), into the shared layouts collection. The user can save the
 * current model as a new layout, delete the selected one, or overwrite the selected one with the
 * current model. When the customize dialog applies its tabs, Save reads the selected record back,
 * deserializes it and hands it to RefreshConfig. The isSaveLayout flag joins the two paths: after
 * an overwrite, Save reloads the selected layout even when it already has the current name.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CDSystem.Chart.ViewModel;
using CDSystem.Database.DbOperation;
using CDSystem.Main.ViewManager;
using CommandViewModel = CDSystem.Main.ViewManager.CommandViewModel;
using CDSystem.Chart.Interfaces;
using CDSystem.Parameter;

namespace CDSystem.Chart.View
{
    /// <summary>
    /// SaveLayoutView.xaml 的交互逻辑
    /// </summary>
    public partial class SaveLayoutView :ICustomizeView,IChartLayout
    {
        /// <summary>
        /// Backing list of the list box. Within one fill, entries are unique by Text, because
        /// BindingListBox skips repeated names.
        /// </summary>
        private readonly ObservableCollection<SaveLayoutViewModel> layouts = new ObservableCollection<SaveLayoutViewModel>();
        private CustomizeViewWindow ownWindow;
        private ChartConfigViewModel model;
        private IDataModelChange _dataChange;
        /// <summary>
        /// Set by useSelectedLayout_Click so that the next Save does not skip a selected layout
        /// whose name equals the current one. Save clears it.
        /// </summary>
        private bool isSaveLayout =false;
        /// <summary>
        /// Only the three-argument constructor sets model, ownWindow and _dataChange, and the
        /// handlers and Save use them.
        /// </summary>
        public SaveLayoutView()
        {
            InitializeComponent();
        }


        /// <summary>
        /// 绑定都好相关的控件
        /// </summary>
        public SaveLayoutView(CustomizeViewWindow window,ResultViewModel _model,IDataModelChange dataChange):this()
        {
            model = _model.ConfigViewModels;
            ownWindow = window;
            _dataChange = dataChange;
            Refresh();
            // With no current name, BindingListBox has already selected the first entry, since
            // listed names are never empty.
            if (string.IsNullOrEmpty(model.ConfigName))return;
            var result = layouts.ToList().Find(w => w.Text == model.ConfigName);
            if (result != null)
            {
                result.IsSelected = true;
            }
        }

        /// <summary>
        /// 保存当前布局 点击事件
        /// </summary>
        private void SaveCurrentLayoutClick(object sender, RoutedEventArgs e)
        {
            if (ownWindow == null) return;
            var saveAsWindow = new SaveAsViewWindow();
            saveAsWindow.Owner = ownWindow;
            Delta.Windows.Shared.SkinStorage.SetVisualStyle(saveAsWindow, CDSystem.Core.XamlHeper.ThemeStyle);
            if (saveAsWindow.ShowDialog() != true) return;
            // The layout just saved becomes the layout in use, so Refresh selects it and OK keeps it.
            model.ConfigName = saveAsWindow.LayoutName;
            // The record stores the XML of the whole current model, which now carries the new
            // name. Save can later deserialize it back into a ChartConfigViewModel.
            CurveConfigBll.AddCurveConfig(new CurveConfig
            {
                ConfigName = saveAsWindow.LayoutName,
                IsGlobal = saveAsWindow.IsGlobal,
                IsDefault = saveAsWindow.IsDefault,
                Config = CommandViewModel.SerializeUnits.SerializeXml(model)
            });
            // Reloading lists the new record and, because its name matches model.ConfigName,
            // selects it.
            Refresh();
        }

        #region private method
        /// <summary>
        /// Each filter handler acts only when its radio button is checked, so the list shows the
        /// checked filter's layouts. If none is checked, the list stays empty after Clear.
        /// </summary>
        private void Refresh()
        {
            layouts.Clear();
            rbAllConfig_Click(null, null);
            rbGlobal_Click(null, null);
            rbPerson_Click(null, null);
        }
        #endregion

        #region ICustomizeView Members
        /// <summary>
        /// Returns without change when nothing is listed or selected, or when the selection already
        /// names the current config and no overwrite happened. For example, with current "A",
        /// selecting "A" does nothing and selecting "B" loads B. After Use with "A" selected, A is
        /// reloaded.
        /// </summary>
        public void Save(ChartConfigViewModel vmodel)
        {
            if (layouts.Count == 0) return;
            var selectedLayout = layouts.ToList().Find(w=>w.IsSelected);
            if (selectedLayout == null) return;
            if (selectedLayout.Text == vmodel.ConfigName&&!isSaveLayout) return;
            var storedConfig = CurveConfigBll.GetCurveConfig(selectedLayout.Id);
            var chartModel = CommandViewModel.SerializeUnits.DeSerializeXml<ChartConfigViewModel>(storedConfig.Config);
            
            // useSelectedLayout_Click stores XML whose name may differ from the record's, so the
            // record's name is written onto the model. Later Save calls then compare against it.
            chartModel.ConfigName = storedConfig.ConfigName;
            _dataChange.RefreshConfig(chartModel);
            // Tells the IChartLayout consumer that a stored layout was applied. Nothing here sets
            // it back to false.
            IsChangeSaveLayout = true;
            isSaveLayout = false;
        }
        #endregion

        #region IChartLayout Members

        public bool IsChangeSaveLayout { get; set; }
        #endregion
        
        /// <summary>
        /// 绑定ListBox
        /// </summary>
        private void BindingListBox(List<CurveConfig> configs)
        {
            // Each filter lists only its own layouts, so a null or empty result leaves the list empty.
            layouts.Clear();
            if (configs == null||configs.Count ==0) return;
            SaveLayoutViewModel selected = null;
            foreach (var cc in configs)
            {                
                // A nameless record gets a placeholder name. This also changes the CurveConfig
                // object passed in.
                if (string.IsNullOrEmpty(cc.ConfigName)) cc.ConfigName = "layout(P)";
                var lay = new SaveLayoutViewModel
                {
                    Text = cc.ConfigName,
                    Id = cc.Id
                };
                // The first record with a name wins. A later record with the same name, such as a
                // second "layout(P)", is not listed, so it can't be loaded, deleted or overwritten
                // from here.
                if (!layouts.ToList().Exists(w => w.Text == cc.ConfigName))
                {
                    layouts.Add(lay);
                    if (lay.Text == model.ConfigName) selected = lay;
                }                 
            }
            // ItemsSource is set to the same collection on every fill.
            layoutsList.ItemsSource = layouts;
            // The layout in use is selected; when it is not listed, the first entry is.
            if (selected != null) selected.IsSelected = true;
            else layoutsList.SelectedIndex = 0;
        }

        /// <summary>
        /// 查看全部方案
        /// </summary>
        private void rbAllConfig_Click(object sender, RoutedEventArgs e)
        {
            if(rbAllConfig.IsChecked == true)
            {
                var datas = CurveConfigBll.GetAllConfig();
                BindingListBox(datas);
            }
        }

        /// <summary>
        /// 查看全局配置文件
        /// </summary>
        private void rbGlobal_Click(object sender, RoutedEventArgs e)
        {
            if(rbGlobal.IsChecked==true)
            {                
                var datas = CurveConfigBll.GetGlobalCurveConfig();
                BindingListBox(datas);
            }
        }

        /// <summary>
        /// 查看个人配置文件
        /// </summary>
        private void rbPerson_Click(object sender, RoutedEventArgs e)
        {
            if(rbPerson.IsChecked == true)
            {                
                var datas = CurveConfigBll.GetPersonCurveConfig();
                BindingListBox(datas);
            }
        }

        /// <summary>
        /// 删除当前选择的布局
        /// </summary>
        private void deleteSelectedLayout_Click(object sender, RoutedEventArgs e)
        {
            if (layouts.Count == 0) return;
            var selectedLayout = layouts.Where(w => w.IsSelected).FirstOrDefault();
            if (selectedLayout == null) return;
            // The record is deleted from the store, then removed from the list without a refresh.
            // If the list becomes empty, later deletes and Save return early.
            CurveConfigBll.DeleteCurveConfig(selectedLayout.Id);
            layouts.Remove(selectedLayout);
        }

        /// <summary>
        /// Overwrites the stored config of the selected record, keeping its id and record name,
        /// with the current model's XML. It then flags that the next Save must reload it.
        /// </summary>
        private void useSelectedLayout_Click(object sender, RoutedEventArgs e)
        {
            var item = layouts.Where(w => w.IsSelected).FirstOrDefault();
            if (item == null) return;
            var id = item.Id;
            isSaveLayout = true;
            CurveConfigBll.UpdateCurveConfigById(id,CommandViewModel.SerializeUnits.SerializeXml(model));
        }
    }
}
