/*
 * Builds an AxialElement through chained calls. Each setter stores one input and returns the same
 * builder typed as a different step interface, so the interface a caller holds decides what it can
 * call next before Build. Build checks the four required inputs and then creates two
 * degree-of-freedom collections. The first is axial. The second reuses the axial entries and
 * appends transverse displacements. Releases, eccentricities and rotation keep the defaults set in
 * the constructor, since no method here changes them.
 */
using MelsaBex.Library.Enums;
using MelsaBex.Library.FEA;
using MelsaBex.Library.Models.CrossSections;

namespace MelsaBex.Library.Models
{
    public class AxialElementBuilder :
        IAxialElementBuilderStep1,
        IAxialElementBuilderStep2,
        IAxialElementBuilderStep3,
        IAxialElementBuilderStep4,
        IAxialElementBuilderStep5,
        IAxialElementBuilderFinalStep
    {
        /// <summary>
        /// The required inputs stay null until their setter runs. Build throws a plain Exception
        /// naming the first one still missing.
        /// </summary>
        Node? _startNode;
        Node? _endNode;
        CrossSection? _crossSection;
        Material? _material;
        /// <summary>
        /// This stays at the enum's default unless AsTensionOnly or AsCompressionOnly is called,
        /// and a later call overwrites an earlier one.
        /// </summary>
        AxialMemberType _axialMemberType;
        /// <summary>
        /// Neither DOF method here uses this builder; it is passed straight to the AxialElement
        /// constructor.
        /// </summary>
        readonly DegreeOfFreedomCollectionBuilder _degreeOfFreedomCollectionBuilder;
        /// <summary>
        /// The DOF methods look up each type in these lists with Contains. The lists hold only
        /// rotations, so every displacement DOF created below is marked not released.
        /// </summary>
        IEnumerable<DegreeOfFreedomType> _startReleases;
        IEnumerable<DegreeOfFreedomType> _endReleases;
        Eccentricity _startEccentricity;
        Eccentricity _endEccentricity;
        double _rotation;

        /// <summary>
        /// This is the only entry point, since the constructor is private.
        /// </summary>
        internal static IAxialElementBuilderStep1 NewBuilder(DegreeOfFreedomCollectionBuilder degreeOfFreedomCollectionBuilder)
        {
            return new AxialElementBuilder(degreeOfFreedomCollectionBuilder);
        }

        /// <summary>
        /// Both flags default to false, so by default the deflection collection gets both
        /// transverse displacements.
        /// </summary>
        bool _ignoreStrongAxisDeflection = false;
        bool _ignoreWeakAxisDeflection = false;

        AxialElementBuilder(DegreeOfFreedomCollectionBuilder degreeOfFreedomCollectionBuilder)
        {
            _degreeOfFreedomCollectionBuilder = degreeOfFreedomCollectionBuilder;
            _startEccentricity = new Eccentricity(0, 0, 0);
            _endEccentricity = new Eccentricity(0, 0, 0);
            _startReleases = new List<DegreeOfFreedomType>() { DegreeOfFreedomType.XRotation, DegreeOfFreedomType.YRotation, DegreeOfFreedomType.ZRotation };
            _endReleases = new List<DegreeOfFreedomType>() { DegreeOfFreedomType.XRotation, DegreeOfFreedomType.YRotation, DegreeOfFreedomType.ZRotation };
            _rotation = 0;
        }

        public IAxialElementBuilderStep2 WithStartNode(Node node)
        {
            _startNode = node ?? throw new ArgumentNullException(nameof(node));
            return this;
        }

        public IAxialElementBuilderStep3 WithEndNode(Node node)
        {
            _endNode = node ?? throw new ArgumentNullException(nameof(node));
            return this;
        }

        public IAxialElementBuilderStep4 WithCrossSection(CrossSection crossSection)
        {
            _crossSection = crossSection ?? throw new ArgumentNullException(nameof(crossSection));
            return this;
        }

        public IAxialElementBuilderStep5 WithMaterial(Material material)
        {
            _material = material ?? throw new ArgumentNullException(nameof(material));
            return this;
        }

        public IAxialElementBuilderFinalStep AsTensionOnly()
        {
            _axialMemberType = AxialMemberType.TensionOnly;
            return this;
        }

        public IAxialElementBuilderFinalStep AsCompressionOnly()
        {
            _axialMemberType = AxialMemberType.CompressionOnly;
            return this;
        }

        /// <summary>
        /// This can be combined with IgnoreWeakAxisDeflection; with both set, the deflection
        /// collection holds only the two axial DOFs.
        /// </summary>
        public IAxialElementBuilderFinalStep IgnoreStrongAxisDeflection()
        {
            _ignoreStrongAxisDeflection = true;
            return this;
        }

        public IAxialElementBuilderFinalStep IgnoreWeakAxisDeflection()
        {
            _ignoreWeakAxisDeflection = true;
            return this;
        }

        public AxialElement Build()
        {
            if (_startNode == null) throw new Exception($"'{nameof(_startNode)}' is not set");
            if (_endNode == null) throw new Exception($"'{nameof(_endNode)}' is not set");
            if (_crossSection == null) throw new Exception($"'{nameof(_crossSection)}' is not set");
            if (_material == null) throw new Exception($"'{nameof(_material)}' is not set");

            // The axial collection is built first because the deflection collection copies its
            // entries and continues numbering after them.
            var degreesOfFreedom = GetDegreesOfFreedom();
            var deflectionDeggreesOfFreedom = GetDeflectionDegreesOfFreedom(degreesOfFreedom);

            return new AxialElement(_startNode, _endNode,
                    _crossSection, _material, _degreeOfFreedomCollectionBuilder,
                    degreesOfFreedom, _startEccentricity, _endEccentricity, _rotation,
                    _axialMemberType, deflectionDeggreesOfFreedom);
        }

        private DegreeOfFreedomCollection GetDegreesOfFreedom()
        {
            // These repeat Build's checks so that nullable flow analysis treats the nodes as
            // non-null inside this method.
            if (_startNode == null) throw new Exception("'_startNode' is not set");
            if (_endNode == null) throw new Exception("'_endNode' is not set");
            var types = new List<DegreeOfFreedomType>();
            types.Add(DegreeOfFreedomType.XDisplacement);

            List<DegreeOfFreedom> items = new List<DegreeOfFreedom>();

            foreach (var type in types)
            {
                // Each DOF's number is the current list count, so start X displacement gets 0 and
                // end X displacement gets 1.
                items.Add(new DegreeOfFreedom(items.Count, _startNode, type, _startReleases.Contains(type)));
            }
            foreach (var type in types)
            {
                items.Add(new DegreeOfFreedom(items.Count, _endNode, type, _endReleases.Contains(type)));
            }

            return new DegreeOfFreedomCollection(items);
        }

        private DegreeOfFreedomCollection GetDeflectionDegreesOfFreedom(DegreeOfFreedomCollection axialDoFs)
        {
            if (_startNode == null) throw new Exception("'_startNode' is not set");
            if (_endNode == null) throw new Exception("'_endNode' is not set");
            var types = new List<DegreeOfFreedomType>();

            if (!_ignoreStrongAxisDeflection) types.Add(DegreeOfFreedomType.ZDisplacement);
            if (!_ignoreWeakAxisDeflection) types.Add(DegreeOfFreedomType.YDisplacement);

            List<DegreeOfFreedom> items = new List<DegreeOfFreedom>();
            // The same DegreeOfFreedom objects are reused, so numbers 0 and 1 stay the axial ones.
            foreach (var deltaDoF in axialDoFs)
            {
                items.Add(deltaDoF);
            }
            // All start-node entries come before all end-node entries. With neither flag set the
            // order is start Z (2), start Y (3), end Z (4), end Y (5). With strong-axis deflection
            // ignored it is start Y (2), end Y (3).
            foreach (var type in types)
            {
                items.Add(new DegreeOfFreedom(items.Count, _startNode, type, _startReleases.Contains(type)));
            }

            foreach (var type in types)
            {
                items.Add(new DegreeOfFreedom(items.Count, _endNode, type, _endReleases.Contains(type)));
            }

            return new DegreeOfFreedomCollection(items);
        }

    }
}
