#pragma warning disable CS1591

namespace MiviZo.Steel.DesktopUI.Library.Windows.OptimizeSection.UC.ParametricOptimize {
    
    
    /// <summary>
    /// ColdFormedAngleOptimizeUC
    /// </summary>
    public partial class ColdFormedAngleOptimizeUC : SharedOptimizeSectionsUsercontrol, IOptimizeSections, System.Windows.Markup.IComponentConnector {
        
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
            System.Uri resourceLocater = new System.Uri("/MiviZo.Steel.DesktopUI.Library;component/windows/optimizesection/uc/parametri" +
                    "coptimize/coldformedangleoptimizeuc.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\..\Windows\OptimizeSection\UC\ParametricOptimize\ColdFormedAngleOptimizeUC.cs.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "10.0.10.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            
            #line 42 "..\..\..\..\..\Windows\OptimizeSection\UC\ParametricOptimize\ColdFormedAngleOptimizeUC.cs.xaml"
            ((ZenraTor.WPF.Library.UserControls.TextBoxWithUnit)(target)).ValueTextChanged += new System.EventHandler<System.Windows.DependencyPropertyChangedEventArgs>(this.TextBoxWithUnit_ValueTextChanged);
            
            #line default
            #line hidden
            return;
            case 2:
            
            #line 46 "..\..\..\..\..\Windows\OptimizeSection\UC\ParametricOptimize\ColdFormedAngleOptimizeUC.cs.xaml"
            ((ZenraTor.WPF.Library.UserControls.TextBoxWithUnit)(target)).ValueTextChanged += new System.EventHandler<System.Windows.DependencyPropertyChangedEventArgs>(this.TextBoxWithUnit_ValueTextChanged);
            
            #line default
            #line hidden
            return;
            case 3:
            
            #line 50 "..\..\..\..\..\Windows\OptimizeSection\UC\ParametricOptimize\ColdFormedAngleOptimizeUC.cs.xaml"
            ((ZenraTor.WPF.Library.UserControls.TextBoxWithUnit)(target)).ValueTextChanged += new System.EventHandler<System.Windows.DependencyPropertyChangedEventArgs>(this.TextBoxWithUnit_ValueTextChanged);
            
            #line default
            #line hidden
            return;
            case 4:
            
            #line 54 "..\..\..\..\..\Windows\OptimizeSection\UC\ParametricOptimize\ColdFormedAngleOptimizeUC.cs.xaml"
            ((ZenraTor.WPF.Library.UserControls.TextBoxWithUnit)(target)).ValueTextChanged += new System.EventHandler<System.Windows.DependencyPropertyChangedEventArgs>(this.TextBoxWithUnit_ValueTextChanged);
            
            #line default
            #line hidden
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore CS1591
