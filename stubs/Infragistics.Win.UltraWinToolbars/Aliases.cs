// The other names under which the toolbars component's source names two of its enums: the transition
// areas (TransitionAreas, TransitionArea) and the ribbon item kinds (ToolItemType).
global using TransitionAreas = Infragistics.Win.UltraWinToolbars.ToolbarTransitionAreas;
global using TransitionArea = Infragistics.Win.UltraWinToolbars.ToolbarTransitionAreas;
global using ToolItemType = Infragistics.Win.UltraWinToolbars.RibbonItemType;
