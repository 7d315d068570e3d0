/*
 * Declares a fixed set of routed UI commands for chart actions, each built once in a static
 * readonly field and exposed through a get-only static property, so every caller receives the same
 * instance. The commands hold no logic of their own. Executing one raises a routed event that
 * travels up the element tree until a CommandBinding for that exact instance handles it. Where no
 * binding is found, CanExecute reports false, and a control bound to the command, such as a
 * MenuItem, is then disabled.
 */
using System.Windows.Input;

namespace CDSystem.Chart.NavigatorContextMenu
{
    public static class ChartCustomCommands
    {
        /// <summary>
        /// The first constructor argument becomes the command's Text, which a MenuItem with no
        /// Header of its own shows as its label. The second becomes its Name, and the owner type
        /// records this class as the declaring type. RoutedCommand is not tied to a Dispatcher, so
        /// one static instance can be shared by several windows.
        /// </summary>
        static readonly RoutedUICommand gridShowCommand =
           new RoutedUICommand(
               "Grid",
               "Grid",
               typeof(ChartCustomCommands));

        static readonly RoutedUICommand displayCurveCommand =
           new RoutedUICommand(
               "displayCurve",
               "displayCurve",
               typeof(ChartCustomCommands));

        static readonly RoutedUICommand displayAllCurveCommand =
           new RoutedUICommand(
               "displayCurveall",
               "displayCurveall",
               typeof(ChartCustomCommands));

        static readonly RoutedUICommand cursorShowCommand =
           new RoutedUICommand(
               "CursorCoordinate",
               "CursorCoordinate",
               typeof(ChartCustomCommands));

        static readonly RoutedUICommand fitToViewCommand =
           new RoutedUICommand(
               "FitToView",
               "FitToView",
               typeof(ChartCustomCommands));

        static readonly RoutedUICommand maxViewCommand =
           new RoutedUICommand(
               "Maxinum",
               "Maxinum",
               typeof(ChartCustomCommands));

        /// <summary>
        /// Text and Name may contain spaces. Only the Text is meant for display, and neither string
        /// takes part in routing or matching.
        /// </summary>
        static readonly RoutedUICommand filterCurveCommand =
         new RoutedUICommand(
             "Filter Curves",
             "Filter Curves",
             typeof(ChartCustomCommands));

        static readonly RoutedUICommand legendVisiableCommand =
        new RoutedUICommand(
            "Legend",
            "Legend",
            typeof(ChartCustomCommands));

        static readonly RoutedUICommand timeCommand =
       new RoutedUICommand(
           "Time",
           "Time",
           typeof(ChartCustomCommands));

        static readonly RoutedUICommand volumeCommand =
       new RoutedUICommand(
           "Volume",
           "Volume",
           typeof(ChartCustomCommands));

        static readonly RoutedUICommand columnVolumeCommand =
       new RoutedUICommand(
           "Column Volume",
           "Column Volume",
           typeof(ChartCustomCommands));

        static readonly RoutedUICommand addTextCommand =
        new RoutedUICommand(
            "Add text",
            "Add text",
            typeof(ChartCustomCommands));

        static readonly RoutedUICommand verticalMarkCommand =
        new RoutedUICommand(
            "Vertical marker",
            "Vertical marker",
            typeof(ChartCustomCommands));

        /// <summary>
        /// Setting and resetting the vertical marker reference point are separate instances, so
        /// each needs its own CommandBinding to do anything.
        /// </summary>
        static readonly RoutedUICommand setVerticalMarkCommand =
        new RoutedUICommand(
            "Set vertical marker reference point",
            "Set vertical marker reference point",
            typeof(ChartCustomCommands));

        static readonly RoutedUICommand resetVerticalMarkCommand =
        new RoutedUICommand(
            "Reset vertical marker reference point",
            "Set vertical marker reference point",
            typeof(ChartCustomCommands));

        /// <summary>
        /// Snapshot and SaveAsPic are distinct instances, so a handler bound to one is never
        /// reached by executing the other.
        /// </summary>
        static readonly RoutedUICommand snapShotCommand =
        new RoutedUICommand(
            "Snapshot",
            "Snapshot",
            typeof(ChartCustomCommands));

        static readonly RoutedUICommand customizeCommand =
        new RoutedUICommand(
            "Customize",
            "Customize",
            typeof(ChartCustomCommands));

        static readonly RoutedUICommand saveAsPicCommand =
        new RoutedUICommand(
            "SaveAsPic",
            "SaveAsPic",
            typeof(ChartCustomCommands));

        /// <summary>
        /// These properties only return the readonly fields, so the instances cannot be replaced
        /// once the type is initialized. A CommandBinding matches commands by reference, so menu
        /// items and handlers must both go through these properties, not through commands built
        /// with equal text and name.
        /// </summary>
        public static RoutedUICommand GridShowCommand{
            get { return gridShowCommand; }
        }
        public static RoutedUICommand DisplayCurveCommand
        {
            get { return displayCurveCommand; }
        }
        public static RoutedUICommand DisplayAllCurveCommand
        {
            get { return displayAllCurveCommand; }
        }
        public static RoutedUICommand CursorShowCommand
        {
            get { return cursorShowCommand; }
        }
        public static RoutedUICommand FitToViewCommand
        {
            get { return fitToViewCommand; }
        }
        public static RoutedUICommand MaxViewCommand
        {
            get { return maxViewCommand; }
        }
        public static RoutedUICommand FilterCurveCommand
        {
            get { return filterCurveCommand; }
        }
        public static RoutedUICommand LegendVisiableCommand
        {
            get { return legendVisiableCommand; }
        }
        public static RoutedUICommand TimeCommand
        {
            get { return timeCommand; }
        }
        public static RoutedUICommand VolumeCommand
        {
            get { return volumeCommand; }
        }
        public static RoutedUICommand ColumnVolumeCommand
        {
            get { return columnVolumeCommand; }
        }
        public static RoutedUICommand AddTextCommand{
            get { return addTextCommand; }
        }
        public static RoutedUICommand VerticalMarkCommand
        {
            get { return verticalMarkCommand; }
        }
        public static RoutedUICommand SetVerticalMarkCommand
        {
            get { return setVerticalMarkCommand; }
        }
        public static RoutedUICommand ResetVerticalMarkCommand
        {
            get { return resetVerticalMarkCommand; }
        }
        public static RoutedUICommand SnapshotCommand
        {
            get { return snapShotCommand; }
        }
        public static RoutedUICommand CustomizeCommand
        { 
            get { return customizeCommand; }
        }
        public static RoutedUICommand SaveAsPicCommand
        {
            get { return saveAsPicCommand; }
        }
    }
}
