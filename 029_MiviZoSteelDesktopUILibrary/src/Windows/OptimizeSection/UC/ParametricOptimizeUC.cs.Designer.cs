#pragma warning disable CS1591

namespace MiviZo.Steel.DesktopUI.Library.Windows.OptimizeSection.UC {
    
    
    /// <summary>
    /// ParametricOptimizeUC
    /// </summary>
    public partial class ParametricOptimizeUC : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        
        internal System.Windows.Controls.StackPanel ParametricISectionStack;
        
        
        internal System.Windows.Controls.TextBlock SectionCountTextBlock;
        
        
        internal System.Windows.Controls.TextBlock WindowTitle;
        
        
        internal MiviZo.Steel.DesktopUI.Library.UserControls.SectionDrawingUC BeamSectionCanvas;
        
        
        internal System.Windows.Controls.Grid SectionProgressBarGrid;
        
        
        internal System.Windows.Controls.ProgressBar SectionProgressBar;
        
        
        internal System.Windows.Controls.TextBlock SectionProgressBarText;
        
        
        internal System.Windows.Controls.TextBlock SolutionMessage;
        
        
        internal System.Windows.Controls.Button OptimiseButton;
        
        
        internal System.Windows.Controls.Button CancelButton;
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "10.0.10.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/MiviZo.Steel.DesktopUI.Library;component/windows/optimizesection/uc/paramet" +
                    "ricoptimizeuc.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\Windows\OptimizeSection\ParametricOptimizeUC.cs.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "10.0.10.0")]
        internal System.Delegate _CreateDelegate(System.Type delgateType, string handler) {
            return System.Delegate.CreateDelegate(delgateType, this, handler);
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "10.0.10.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.ParametricISectionStack = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 2:
            this.SectionCountTextBlock = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 3:
            this.WindowTitle = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 4:
            this.BeamSectionCanvas = ((MiviZo.Steel.DesktopUI.Library.UserControls.SectionDrawingUC)(target));
            return;
            case 5:
            this.SectionProgressBarGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 6:
            this.SectionProgressBar = ((System.Windows.Controls.ProgressBar)(target));
            return;
            case 7:
            this.SectionProgressBarText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 8:
            this.SolutionMessage = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 9:
            this.OptimiseButton = ((System.Windows.Controls.Button)(target));
            
            #line 108 "..\..\..\..\Windows\OptimizeSection\ParametricOptimizeUC.cs.xaml"
            this.OptimiseButton.Click += new System.Windows.RoutedEventHandler(this.OptimiseButton_Click);
            
            #line default
            #line hidden
            return;
            case 10:
            this.CancelButton = ((System.Windows.Controls.Button)(target));
            
            #line 111 "..\..\..\..\Windows\OptimizeSection\ParametricOptimizeUC.cs.xaml"
            this.CancelButton.Click += new System.Windows.RoutedEventHandler(this.CancelButton_Click);
            
            #line default
            #line hidden
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore CS1591
