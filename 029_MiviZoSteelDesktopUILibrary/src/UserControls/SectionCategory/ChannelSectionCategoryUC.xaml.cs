/*
 * Lets the user pick a channel section kind and, for three of the kinds, switch between the single
 * form and the double form. The chosen types are passed to the shared BaseSectionUC as a filter.
 * The seven static Type values serve both as the list of sections loaded into the base control and
 * as the keys that every method compares against. UseDoubleSections, held by the base class, is
 * the shared state. GetTypeOrDoubleType reads it to turn either form of a kind into the one in
 * use, and both the radio-button handler and the double toggle send their filters through it.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.Library.Models.Sections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MiviZo.Steel.DesktopUI.Library.UserControls.SectionCategory
{
    //<summary>
    // Interaction logic for ChannelSectionCategoryUC.xaml
    //</summary>
    public partial class ChannelSectionCategoryUC : SharedSectionCategoryUserControl
    {
        /// <summary>
        /// Hot-rolled parallel-flange channel is the default kind: it is the first filter, the
        /// default radio button and the first preview drawn when the double options open.
        /// </summary>
        private static readonly Type _hotRolledParallelFlangeChannelSectionTypeOption = typeof(HotRolledParallelFlangeChannel);

        private static readonly Type _taperedFlangeChannelTypeOption = typeof(TaperedFlangeChannel);

        private static readonly Type _coldFormedParallelFlangeChannelTypeOption = typeof(ColdFormedParallelFlangeChannel);

        private static readonly Type _weldedChannelTypeOption = typeof(WeldedChannel);

        private static readonly Type _doubleWeldedChannelTypeOption = typeof(DoubleWeldedChannel);

        private static readonly Type _doubleHotRolledParallelFlangeChannelTypeOption = typeof(DoubleHotRolledParallelFlangeChannel);

        private static readonly Type _doubleTaperedFlangeChannelTypeOption = typeof(DoubleTaperedFlangeChannel);

        public ChannelSectionCategoryUC()
        {
            InitializeComponent();
        }

        internal override BaseSectionCategoryUC SharedBaseSectionUC => BaseSectionUC;

        /// <summary>
        /// Every kind, single and double, is loaded into the base control, and the filter decides
        /// which of them are listed.
        /// </summary>
        internal override IEnumerable<Type> TypeOptionList => [_hotRolledParallelFlangeChannelSectionTypeOption, _taperedFlangeChannelTypeOption, 
            _coldFormedParallelFlangeChannelTypeOption, _weldedChannelTypeOption, _doubleWeldedChannelTypeOption, 
            _doubleHotRolledParallelFlangeChannelTypeOption, _doubleTaperedFlangeChannelTypeOption];

        public override void SetUpDefaultSections()
        {
            SharedBaseSectionUC.SetSections(TypeOptionList);
            SharedBaseSectionUC.SetSectionTypeFilter(_hotRolledParallelFlangeChannelSectionTypeOption);
            // An existing Spacing is kept, and only a null one is replaced by 0.05 passed through
            // the geometry converter, so a unit service is needed here while Spacing is still
            // null.
            Spacing ??= _unitService.GeometryConverter.CreateValueWithUnit(0.05);
            UpdateDoubleSectionCanvas(_hotRolledParallelFlangeChannelSectionTypeOption);
            SpacingTextBoxWithUnit.Visibility = DoubleSectionsSpacingVisibility;
            SpacingTextBlock.Visibility = DoubleSectionsSpacingVisibility;
        }

        public override void SetUnitService(UnitService unitService)
        {
            // The preview canvas gets the same unit service before the base class receives it.
            DoubleSectionCanvas.SetUnitService(unitService);
            base.SetUnitService(unitService);
        }

        public override void SetDefaultSelectedSectionTypeRadioButton()
        {
            // SetSelectedSectionTypeRadioButton sets _IsSelectedSat, so once any selection has
            // been made the default is not applied again.
            if (_IsSelectedSat)
                return;
            SetSelectedSectionTypeRadioButton(_hotRolledParallelFlangeChannelSectionTypeOption);
        }

        public override void ChangeButtonOrientation(Orientation orientation)
        {
            this.BaseSectionUC.ChangeButtonOrientation(orientation);

            if (orientation == Orientation.Vertical)
            {
                ButtomDock.Margin = _verticalButtomDockMargin;
            }
            else
            {
                ButtomDock.Margin = _defaultButtomDockMargin;
            }

            ButtomDock.Orientation = orientation;
        }


        /// <summary>
        /// Maps a type to a one-element list holding only that exact type, so a single type does
        /// not bring in its double form or the reverse; any type outside the seven throws
        /// ArgumentException.
        /// </summary>
        public override IEnumerable<Type> GetRelevantTypeOptionList(Type type)
        {
            //Return the appropriate list based on the type passed
            if (_hotRolledParallelFlangeChannelSectionTypeOption == type)
            {
                return [_hotRolledParallelFlangeChannelSectionTypeOption];
            }
            else if (_coldFormedParallelFlangeChannelTypeOption == type)
            {
                return [_coldFormedParallelFlangeChannelTypeOption];
            }
            else if (_taperedFlangeChannelTypeOption == type)
            {
                return [_taperedFlangeChannelTypeOption];
            }
            else if (_weldedChannelTypeOption == type)
            {
                return [_weldedChannelTypeOption];
            }
            else if (_doubleWeldedChannelTypeOption == type)
            {
                return [_doubleWeldedChannelTypeOption];
            }
            else if (_doubleHotRolledParallelFlangeChannelTypeOption == type)
            {
                return [_doubleHotRolledParallelFlangeChannelTypeOption];
            }
            else if (_doubleTaperedFlangeChannelTypeOption == type)
            {
                return [_doubleTaperedFlangeChannelTypeOption];
            }
            else
                throw new ArgumentException("The provided type is not supported by this UserControl.", nameof(type));
        }

        internal override void DisplayDoubleSectionOptions()
        {
            // The dock has to be visible first, because UpdateDoubleSectionCanvas returns at once
            // while it is hidden.
            this.DoubleSectionDock.Visibility = Visibility.Visible;
            UpdateDoubleSectionCanvas(_hotRolledParallelFlangeChannelSectionTypeOption);
            OnPropertyChanged(nameof(GeometryUnit));
            OnPropertyChanged(nameof(Spacing));
        }

        protected override void UpdateDoubleSectionCanvas(Type type)
        {
            // While the dock is hidden nothing below runs, so calls from SetUpDefaultSections or
            // the click handlers change no double controls until DisplayDoubleSectionOptions has
            // run.
            if (DoubleSectionDock.Visibility != Visibility.Visible)
            {
                return;
            }

            this.SpacingTextBoxWithUnit.Visibility = DoubleSectionsSpacingVisibility;
            this.SpacingTextBlock.Visibility = DoubleSectionsSpacingVisibility;
            this.UseDoubleButton.Visibility = Visibility.Visible;
            OnPropertyChanged(nameof(Spacing));

            // The single and double types draw the same double preview, so the canvas shows the
            // double form of the chosen kind whether or not doubles are in use.
            if (type == _weldedChannelTypeOption || type == _doubleWeldedChannelTypeOption)
            {
                DoubleSectionCanvas.DrawSteelSection(new DoubleWeldedChannel());
            }
            else if (type == _hotRolledParallelFlangeChannelSectionTypeOption || type == _doubleHotRolledParallelFlangeChannelTypeOption)
            {
                DoubleSectionCanvas.DrawSteelSection(new DoubleHotRolledParallelFlangeChannel());
            }
            else if (type == _taperedFlangeChannelTypeOption || type == _doubleTaperedFlangeChannelTypeOption)
            {
                DoubleSectionCanvas.DrawSteelSection(new DoubleTaperedFlangeChannel());
            }


            else
            {
                // Cold-formed channels, and any type not matched above, have no double form here,
                // so the spacing controls and the toggle are hidden and the canvas is not redrawn.
                this.SpacingTextBoxWithUnit.Visibility = Visibility.Hidden;
                this.SpacingTextBlock.Visibility = Visibility.Hidden;
                this.UseDoubleButton.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Hot-rolled, tapered and welded buttons filter through GetTypeOrDoubleType, so with
        /// UseDoubleSections on, Tapered Flange filters to DoubleTaperedFlangeChannel; cold-formed
        /// is used directly and hides the double controls, and any other sender changes nothing.
        /// </summary>
        private void SectionTypeRadioButton_Click(object sender, RoutedEventArgs e)
        {
            if (sender == this.HotRolledParallelFlangeChannelTypeOptionRadioButton)
            {
                SharedBaseSectionUC.SetSectionTypeFilter(GetTypeOrDoubleType(_hotRolledParallelFlangeChannelSectionTypeOption));
                UpdateDoubleSectionCanvas(_doubleHotRolledParallelFlangeChannelTypeOption);
            }
            else if (sender == this.TaperedFlangeChannelRadioButton)
            {
                SharedBaseSectionUC.SetSectionTypeFilter(GetTypeOrDoubleType(_taperedFlangeChannelTypeOption));
                UpdateDoubleSectionCanvas(_doubleTaperedFlangeChannelTypeOption);
            }
            else if (sender == this.ColdFormedParallelFlangeChannelRadioButton)
            {
                SharedBaseSectionUC.SetSectionTypeFilter(_coldFormedParallelFlangeChannelTypeOption);
                UpdateDoubleSectionCanvas(_coldFormedParallelFlangeChannelTypeOption);
            }
            else if (sender == this.WeldedChannelRadioButton)
            {
                SharedBaseSectionUC.SetSectionTypeFilter(GetTypeOrDoubleType(_weldedChannelTypeOption));
                UpdateDoubleSectionCanvas(_doubleWeldedChannelTypeOption);
            }
        }

        /// <summary>
        /// The single and double forms of a kind check the same button, and an unmatched type
        /// checks none, yet the selection is still marked as made.
        /// </summary>
        protected override void SetSelectedSectionTypeRadioButton(Type sectionType)
        {
            if (_hotRolledParallelFlangeChannelSectionTypeOption == sectionType
                || _doubleHotRolledParallelFlangeChannelTypeOption == sectionType)
            {
                this.HotRolledParallelFlangeChannelTypeOptionRadioButton.IsChecked = true;
            }
            else if (_taperedFlangeChannelTypeOption == sectionType
                || _doubleTaperedFlangeChannelTypeOption == sectionType)
            {
                this.TaperedFlangeChannelRadioButton.IsChecked = true;
            }
            else if (_coldFormedParallelFlangeChannelTypeOption == sectionType)
            {
                this.ColdFormedParallelFlangeChannelRadioButton.IsChecked = true;
            }
            else if (_weldedChannelTypeOption == sectionType
                || _doubleWeldedChannelTypeOption == sectionType)
            {
                this.WeldedChannelRadioButton.IsChecked = true;
            }

            _IsSelectedSat = true;
        }

        private void UseDoubleButton_Click(object sender, RoutedEventArgs e)
        {
            // The flag is flipped first because the colours, the remapping below and
            // DoubleSectionsSpacingVisibility all read its new value; a selected WeldedChannel
            // becomes DoubleWeldedChannel when the flag turns on and turns back when it goes off,
            // while a null selection falls back to the single hot-rolled type.
            UseDoubleSections = !UseDoubleSections;

            if (UseDoubleSections)
            {
                this.UseDoubleButton.Background = SystemColors.HighlightBrush;
                // A highlighted button on a light blue canvas marks double mode, and a light
                // button on a white canvas marks single mode.
                this.DoubleSectionCanvas.TheDrawing.Background = new SolidColorBrush(Color.FromRgb(188, 221, 238));
            }
            else
            {
                this.UseDoubleButton.Background = SystemColors.ControlLightBrush;
                this.DoubleSectionCanvas.TheDrawing.Background = Brushes.White;
            }

            //Change section types
            SharedBaseSectionUC.SetSectionTypeFilter(SharedBaseSectionUC.SelectedSectionTypes?.Select(x => GetTypeOrDoubleType(x)) ?? [_hotRolledParallelFlangeChannelSectionTypeOption]);
            SpacingTextBoxWithUnit.Visibility = DoubleSectionsSpacingVisibility;
            SpacingTextBlock.Visibility = DoubleSectionsSpacingVisibility;
        }

        /// <summary>
        /// Takes either form of a kind and returns the form that matches UseDoubleSections; with
        /// the flag on, both HotRolledParallelFlangeChannel and
        /// DoubleHotRolledParallelFlangeChannel give DoubleHotRolledParallelFlangeChannel.
        /// Cold-formed is returned unchanged in both modes, and any other type throws
        /// NotImplementedException.
        /// </summary>
        private Type GetTypeOrDoubleType(Type type)
        {
            if (type == _hotRolledParallelFlangeChannelSectionTypeOption || type == _doubleHotRolledParallelFlangeChannelTypeOption)
            {
                return UseDoubleSections ? _doubleHotRolledParallelFlangeChannelTypeOption : _hotRolledParallelFlangeChannelSectionTypeOption;
            }
            else if (type == _taperedFlangeChannelTypeOption || type == _doubleTaperedFlangeChannelTypeOption)
            {
                return UseDoubleSections ? _doubleTaperedFlangeChannelTypeOption : _taperedFlangeChannelTypeOption;
            }
            else if (type == _coldFormedParallelFlangeChannelTypeOption)
            {
                return _coldFormedParallelFlangeChannelTypeOption;
            }
            else if (type == _weldedChannelTypeOption || type == _doubleWeldedChannelTypeOption)
            {
                return UseDoubleSections? _doubleWeldedChannelTypeOption : _weldedChannelTypeOption;
            }
            else
                throw new NotImplementedException("Type not implemented:"+type.FullName);
        }

    }
}
