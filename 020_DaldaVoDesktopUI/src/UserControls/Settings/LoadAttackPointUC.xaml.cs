/*
 * Shows the strong-axis and weak-axis load attack point settings of a buckling model as radio
 * buttons, with an illustration for each axis. An image is chosen by matching both the axis's
 * current attack point and the beam material type. SetModel stores the settings and material type,
 * refreshes both images and then pulls the model's values into the radio buttons. A radio click
 * only reruns the image lookup against the model's current values.
 */
using DaldaVo.DesktopUI.Enums;
using DaldaVo.DesktopUI.Extensions;
using DaldaVo.Library.Models.Enums;
using DaldaVo.Library.Models.Settings;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace DaldaVo.DesktopUI.UserControls.Settings;

public partial class LoadAttackPointUC : UserControl
{
    /// <summary>
    /// Assigned by SetModel; until then the lookups compare against null through Model?.
    /// </summary>
    public BucklingSettings Model { get; set; } = null!;
    /// <summary>
    /// Stays Unknown until SetModel supplies the material type, so the lookups then match only
    /// images tagged Unknown.
    /// </summary>
    private BeamMaterialType BeamMaterialType { get; set; } = BeamMaterialType.Unknown;
    
    /// <summary>
    /// The strong-axis and weak-axis image sets are loaded once per control and searched on every
    /// refresh.
    /// </summary>
    private readonly List<LoadAttackPointImage> _allLoadAttackPointImages = LoadAttackPointImage.GetAll();
    private readonly List<LoadAttackPointImage> _allWeakLoadAttackPointImages = LoadAttackPointImage.GetAllWeakAxis();
    
    public LoadAttackPointUC()
    {
        InitializeComponent();
    }

    public void SetModel(BucklingSettings model, BeamMaterialType beamMaterialType)
    {
        BeamMaterialType = beamMaterialType;
        Model = model;
        
        SetStrongLoadAttackPointImage();
        SetWeakLoadAttackPointImage();
        // Needed because Model is a plain property and this control raises no change notification,
        // so the bindings would not see the new settings object by themselves.
        ResetBindings();
    }

    private void LoadAttackPointRadioButton_Click(object sender, RoutedEventArgs e)
    {
        SetStrongLoadAttackPointImage();
        SetWeakLoadAttackPointImage();
    }

    private void SetStrongLoadAttackPointImage()
    {
        // Find returns the first entry that matches both attack point and material type, or null.
        var loadPointImage = _allLoadAttackPointImages.Find(item =>
            item.LoadAttackPoint == Model?.StrongAxisLoadAttackPoint && item.BeamMaterialType == BeamMaterialType);

        // If there is no match or the entry has no Image, the previously shown image is left in
        // place.
        if (loadPointImage is { Image: not null })
        {
            loadStrongAttackPointImage.Source = loadPointImage.Image.ConvertToImageSource();
        }
    }

    private void SetWeakLoadAttackPointImage()
    {
        var loadPointImage = _allWeakLoadAttackPointImages.Find(item =>
            item.LoadAttackPoint == Model?.WeakAxisLoadAttackPoint && item.BeamMaterialType == BeamMaterialType);

        if (loadPointImage is { Image: not null })
        {
            loadWeakAttackPointImage.Source= loadPointImage.Image.ConvertToImageSource();
        }
    }

    private void ResetBindings()
    {
        // Pushes the current source values into the radio buttons.
        radioButtonStrongLoadAttackPointTop.GetBindingExpression(ToggleButton.IsCheckedProperty)?.UpdateTarget();
        radioButtonStrongLoadAttackPointMiddle.GetBindingExpression(ToggleButton.IsCheckedProperty)?.UpdateTarget();
        radioButtonStrongLoadAttackPointBottom.GetBindingExpression(ToggleButton.IsCheckedProperty)?.UpdateTarget();

        // The weak-axis buttons are refreshed the same way as the strong-axis ones above.
        radioButtonWeakLoadAttackPointTop.GetBindingExpression(ToggleButton.IsCheckedProperty)?.UpdateTarget();
        radioButtonWeakLoadAttackPointMiddle.GetBindingExpression(ToggleButton.IsCheckedProperty)?.UpdateTarget();
        radioButtonWeakLoadAttackPointBottom.GetBindingExpression(ToggleButton.IsCheckedProperty)?.UpdateTarget();
    }
}
