/*
 * Supplies fixed lists of bitmaps, each tagged with the beam material and the load attack point it
 * depicts. Two static factories build a new list on every call: one covers every material and
 * attack point pair, the other holds only concrete weak-axis variants.
 */
using DaldaVo.DesktopUI.Properties;
using DaldaVo.Library.Models.Enums;

namespace DaldaVo.DesktopUI.UserControls
{
    using System.Collections.Generic;
    using System.Drawing;
    using Enums;

    class LoadAttackPointImage
    {
        /// <summary>
        /// Returns nine entries, with Top, Middle and Bottom for each of Steel, Timber and
        /// Concrete, grouped in that material order.
        /// </summary>
        internal static List<LoadAttackPointImage> GetAll()
        {
            List<LoadAttackPointImage> images = new List<LoadAttackPointImage>();
            images.Add(new LoadAttackPointImage(LoadAttackPoint.Top, Resources.Steel_Load_Top, Enums.BeamMaterialType.Steel));
            images.Add(new LoadAttackPointImage(LoadAttackPoint.Middle, Resources.Steel_Load_Middle, Enums.BeamMaterialType.Steel));
            images.Add(new LoadAttackPointImage(LoadAttackPoint.Bottom, Resources.Steel_Load_Bottom, Enums.BeamMaterialType.Steel));
            images.Add(new LoadAttackPointImage(LoadAttackPoint.Top, Resources.Timber_Load_Top, Enums.BeamMaterialType.Timber));
            images.Add(new LoadAttackPointImage(LoadAttackPoint.Middle, Resources.Timber_Load_Middle, Enums.BeamMaterialType.Timber));
            images.Add(new LoadAttackPointImage(LoadAttackPoint.Bottom, Resources.Timber_Load_Bottom, Enums.BeamMaterialType.Timber));
            images.Add(new LoadAttackPointImage(LoadAttackPoint.Top, Resources.Concrete_Load_Top, Enums.BeamMaterialType.Concrete));
            images.Add(new LoadAttackPointImage(LoadAttackPoint.Middle, Resources.Concrete_Load_Middle, Enums.BeamMaterialType.Concrete));
            images.Add(new LoadAttackPointImage(LoadAttackPoint.Bottom, Resources.Concrete_Load_Bottom, Enums.BeamMaterialType.Concrete));

            return images;
        }


        /// <summary>
        /// Weak-axis images are given here only for Concrete, so this list has three entries and
        /// nothing for Steel or Timber.
        /// </summary>
        internal static List<LoadAttackPointImage> GetAllWeakAxis()
        {
            List<LoadAttackPointImage> images = new List<LoadAttackPointImage>();
            images.Add(new LoadAttackPointImage(LoadAttackPoint.Top, Resources.Concrete_Load_Top_WeakAxis, Enums.BeamMaterialType.Concrete));
            images.Add(new LoadAttackPointImage(LoadAttackPoint.Middle, Resources.Concrete_Load_Middle_WeakAxis, Enums.BeamMaterialType.Concrete));
            images.Add(new LoadAttackPointImage(LoadAttackPoint.Bottom, Resources.Concrete_Load_Bottom_WeakAxis, Enums.BeamMaterialType.Concrete));
            return images;
        }

        /// <summary>
        /// The constructor always replaces the Unknown default, and this is the only property with
        /// a setter, so the material can still change after construction.
        /// </summary>
        internal BeamMaterialType BeamMaterialType { get; set; } = BeamMaterialType.Unknown;

        internal Bitmap Image { get; } = null;

        internal LoadAttackPoint LoadAttackPoint { get; }

        /// <summary>
        /// Because the constructor is private, GetAll and GetAllWeakAxis are the only places that
        /// create instances.
        /// </summary>
        private LoadAttackPointImage(LoadAttackPoint loadAttackPoint, Bitmap image, BeamMaterialType beamMaterialType)
        {
            this.LoadAttackPoint = loadAttackPoint;
            this.Image = image;
            this.BeamMaterialType = beamMaterialType;
        }
    }
}
