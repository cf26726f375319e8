/*
 * Builds a composite support by stacking a roller shape on a fixed shape inside one
 * SpringSupportShape. The constructor creates both parts at SIZE_DEFAULT and adds them as
 * children. CreateShape then sets their transforms and the reaction point. The base class then
 * orients the whole group using the requested rotation. Finally, the shape registers its clone and
 * its strategy with PointFixedRollerFFXSupportImplementation, which supplies its reaction
 * geometry.
 */
using DaldaVo.Graphics.Library.Models.Supports.Shapes.CommonShapes.FixedSupportShapes;
using DaldaVo.Graphics.Library.Models.Supports.Shapes.CommonShapes.RollerSupportShapes;
using DaldaVo.Graphics.Library.Models.Supports.Shapes.SpringSupports;
using System.Windows;
using System.Windows.Media;
using DaldaVo.Graphics.Library.Models.Supports.Strategy.StrategyImplementations.SpringSupportImplementations.PointFixedSupportImplementations;
using DaldaVo.Graphics.Library.Models.Supports.Strategy;
using DaldaVo.Graphics.Library.Models.Supports.Strategy.StrategyImplementations.NonSpringSupportImplenetations.PointIntermediateSupportImplementations;


namespace DaldaVo.Graphics.Library.Models.Supports.Shapes.NonSpringSupports
{
    //(( used for start and intermediate) horizontal, vertical)        ==   ----
    //((not used)                              vertical, rotational)        || 
    public class FixedRollerFFXSupportShape : SpringSupportShape
    {
        private FixedSupportShape FixedSupportShape { get; set; }
        private RollerSupportShape RollerSupportShape { get; set; }

        public FixedRollerFFXSupportShape(Coordinate point, double size, double rotation)
        : base(point, size, rotation)
        {
            // The fixed part starts one default size below the origin, and the roller sits at the
            // origin.
            FixedSupportShape = new FixedSupportShape(new Coordinate(0, SIZE_DEFAULT), SIZE_DEFAULT, 0);
            RollerSupportShape = new RollerSupportShape(new Coordinate(0, 0), SIZE_DEFAULT, 0);

            // The roller is added first, so the fixed part draws over it where they overlap.
            Children.Add(RollerSupportShape);
            Children.Add(FixedSupportShape);

            // CreateShape sets transforms on both parts, so it can only run once they have been
            // created, and it runs before the overall rotation is applied.
            CreateShape();

            SetMemberRotationsAccordingToMainRotation(point);

            SetCloneAndStrategyOfThisSupport<
                RollerSupportShape,
                FixedSupportShape,
                PointFixedRollerFFXSupportImplementation>();
        }

        protected override void CreateShape()
        {
            // The roller is lifted by 20% of Size; for a Size of 50 it moves up 10.
            var translateVector = -Size * 0.2;

            RollerSupportShape.RenderTransform = new TranslateTransform
            {
                X = 0,
                Y = translateVector
            };

            // The fixed part is turned 180° about its own origin, so it faces the opposite way
            // from how it is built.
            FixedSupportShape.RenderTransform = new RotateTransform
            {
                Angle = 180,
                CenterX=0,
                CenterY=0
            };

            // The reaction point is set to (0, 1.2) in the group's local units, before the main
            // rotation is applied.
            ReactionDetectingPoint = new Point(0,1.2);
        }
    }
}
