/*
 * Assembles an Element through a staged fluent chain. Each required setter returns the interface
 * for the next stage, in the order start node, end node, material, cross section, and only after
 * that are the optional settings and Build reachable. The constructor sets defaults for the
 * optional settings, and each later call overwrites the earlier value rather than merging with it.
 * Build checks the four required parts and derives the element's degree-of-freedom list from the
 * analysis flags, the cross-section type and the end releases. It then passes everything to the
 * Element constructor, including the degree-of-freedom collection builder it was given.
 */
using MelsaBex.Library.Enums;
using MelsaBex.Library.FEA;
using MelsaBex.Library.Models.CrossSections;

namespace MelsaBex.Library.Models
{
    public class ElementBuilder : IElementBuilderStep1, IElementBuilderStep2, IElementBuilderStep3, IElementBuilderStep4, IElementBuilderFinalStep
    {
        private Node _startNode;
        private Node _endNode;
        private CrossSection _crossSection;
        private Material _material;
        /// <summary>
        /// Received from NewBuilder and passed unchanged to the Element built here, so every
        /// element made through one FEAModelBuilder shares the same instance.
        /// </summary>
        private readonly DegreeOfFreedomCollectionBuilder _degreeOfFreedomCollectionBuilder;

        /// <summary>
        /// The released degree-of-freedom types for each end; both are empty by default, so no type
        /// is released.
        /// </summary>
        private IEnumerable<DegreeOfFreedomType> _startReleases;
        private IEnumerable<DegreeOfFreedomType> _endReleases;
        private Eccentricity _startEccentricity;
        private Eccentricity _endEccentricity;
        private double _rotation;
        /// <summary>
        /// The four allow flags only decide which degree-of-freedom types GetDegreesOfFreedom
        /// creates; the shear flag is not used there and goes straight to the Element constructor.
        /// </summary>
        private bool _allowElongation;
        private bool _allowStrongAxisBending;
        private bool _allowWeakAxisBending;
        private bool _allowTorsion;
        private bool _ignoreShearDeformation;

        /// <summary>
        /// This is the only entry point because the constructor is private, and its return type
        /// makes the caller set the start node first.
        /// </summary>
        internal static IElementBuilderStep1 NewBuilder(DegreeOfFreedomCollectionBuilder degreeOfFreedomCollectionBuilder)
        {
            return new ElementBuilder(degreeOfFreedomCollectionBuilder);
        }

        private ElementBuilder(DegreeOfFreedomCollectionBuilder degreeOfFreedomCollectionBuilder)
        {
            _degreeOfFreedomCollectionBuilder = degreeOfFreedomCollectionBuilder;
            // Defaults are no eccentricity at either end, no releases, no rotation, all four
            // deformation modes on and shear deformation included.
            _startEccentricity = new Eccentricity(0, 0, 0);
            _endEccentricity = new Eccentricity(0, 0, 0);
            _startReleases = new List<DegreeOfFreedomType>();
            _endReleases = new List<DegreeOfFreedomType>();
            _rotation = 0;
            _allowElongation = true;
            _allowStrongAxisBending = true;
            _allowWeakAxisBending = true;
            _allowTorsion = true;
            _ignoreShearDeformation = false;
        }

        public IElementBuilderStep2 WithStartNode(Node node)
        {
            // A null argument throws ArgumentNullException immediately instead of at Build.
            this._startNode = node ?? throw new ArgumentNullException(nameof(node));
            return this;
        }

        public IElementBuilderStep3 WithEndNode(Node node)
        {
            this._endNode = node ?? throw new ArgumentNullException(nameof(node));
            return this;
        }

        public IElementBuilderStep4 WithMaterial(Material material)
        {
            _material = material ?? throw new ArgumentNullException(nameof(material));
            return this;
        }

        public IElementBuilderFinalStep WithCrossSection(CrossSection crossSection)
        {
            this._crossSection = crossSection ?? throw new ArgumentNullException(nameof(crossSection));
            return this;
        }

        /// <summary>
        /// Each Ignore call removes its degree-of-freedom types from both ends; GetDegreesOfFreedom
        /// shows which types each flag controls.
        /// </summary>
        public IElementBuilderFinalStep IgnoreElongation()
        {
            _allowElongation = false;
            return this;
        }

        public IElementBuilderFinalStep IgnoreStrongAxisBending()
        {
            _allowStrongAxisBending = false;
            return this;
        }

        public IElementBuilderFinalStep IgnoreWeakAxisBending()
        {
            _allowWeakAxisBending = false;
            return this;
        }

        public IElementBuilderFinalStep IgnoreShearDeformation()
        {
            _ignoreShearDeformation = true;
            return this;
        }

        public IElementBuilderFinalStep IgnoreTorsion()
        {
            _allowTorsion = false;
            return this;
        }

        public IElementBuilderFinalStep WithRotation(double rotation)
        {
            _rotation = rotation;
            return this;
        }

        /// <summary>
        /// A new list is built on every call, so a second call replaces the first set of releases.
        /// For example, calling with yRotation and then with zRotation leaves only ZRotation
        /// released.
        /// </summary>
        public IElementBuilderFinalStep WithReleasesAtStart(bool xDisplacement = false, bool yDisplacement = false, bool zDisplacement = false, bool xRotation = false, bool yRotation = false, bool zRotation = false, bool warping = false)
        {
            var releases = new List<DegreeOfFreedomType>();
            if (xDisplacement) { releases.Add(DegreeOfFreedomType.XDisplacement); }
            if (yDisplacement) { releases.Add(DegreeOfFreedomType.YDisplacement); }
            if (zDisplacement) { releases.Add(DegreeOfFreedomType.ZDisplacement); }
            if (xRotation) { releases.Add(DegreeOfFreedomType.XRotation); }
            if (yRotation) { releases.Add(DegreeOfFreedomType.YRotation); }
            if (zRotation) { releases.Add(DegreeOfFreedomType.ZRotation); }
            if (warping) { releases.Add(DegreeOfFreedomType.Warping); }
            // A release only takes effect if its type is among the element's degrees of freedom,
            // so releasing Warping on a section that is not thin-walled changes nothing.
            _startReleases = releases.AsReadOnly();
            return this;
        }

        /// <summary>
        /// Works like WithReleasesAtStart but for the end node, and it also replaces any earlier
        /// end releases.
        /// </summary>
        public IElementBuilderFinalStep WithReleasesAtEnd(bool xDisplacement = false, bool yDisplacement = false, bool zDisplacement = false, bool xRotation = false, bool yRotation = false, bool zRotation = false, bool warping = false)
        {
            var releases = new List<DegreeOfFreedomType>();
            if (xDisplacement) { releases.Add(DegreeOfFreedomType.XDisplacement); }
            if (yDisplacement) { releases.Add(DegreeOfFreedomType.YDisplacement); }
            if (zDisplacement) { releases.Add(DegreeOfFreedomType.ZDisplacement); }
            if (xRotation) { releases.Add(DegreeOfFreedomType.XRotation); }
            if (yRotation) { releases.Add(DegreeOfFreedomType.YRotation); }
            if (zRotation) { releases.Add(DegreeOfFreedomType.ZRotation); }
            if (warping) { releases.Add(DegreeOfFreedomType.Warping); }
            _endReleases = releases.AsReadOnly();
            return this;
        }

        /// <summary>
        /// Set the eccentricity of the start point of the element
        /// </summary>
        public IElementBuilderFinalStep WithStartEccentricity(Eccentricity eccentricity)
        {
            this._startEccentricity = eccentricity ?? throw new ArgumentNullException(nameof(eccentricity));
            return this;
        }

        /// <summary>
        /// Set the eccentricity of both ends
        /// </summary>
        public IElementBuilderFinalStep WithEccentricity(Eccentricity eccentricity)
        {
            // Both ends receive the same Eccentricity instance.
            this._startEccentricity = eccentricity ?? throw new ArgumentNullException(nameof(eccentricity));
            this._endEccentricity = eccentricity ?? throw new ArgumentNullException(nameof(eccentricity));
            return this;
        }

        /// <summary>
        /// Set the eccentricity of the end node of the element
        /// </summary>
        public IElementBuilderFinalStep WithEndEccentricity(Eccentricity eccentricity)
        {
            this._endEccentricity = eccentricity ?? throw new ArgumentNullException(nameof(eccentricity));
            return this;
        }

        /// <summary>
        /// A null required part throws a plain Exception; otherwise the degrees of freedom are
        /// derived before the Element is created.
        /// </summary>
        public Element Build()
        {
            if (_startNode == null) { throw new Exception($"'{_startNode}' is not set"); }
            if (_endNode == null) { throw new Exception($"'{_endNode}' is not set"); }
            if (_crossSection == null) { throw new Exception($"'{_crossSection}' is not set"); }
            if (_material == null) { throw new Exception($"'{_material}' is not set"); }

            // This runs after the checks because GetDegreesOfFreedom reads _crossSection to decide
            // whether warping is added.
            var degreeOfFreedomCollection = GetDegreesOfFreedom();

            return new Element(_startNode, _endNode, _crossSection, _material, _degreeOfFreedomCollectionBuilder, degreeOfFreedomCollection, _startEccentricity, _endEccentricity, _rotation, _ignoreShearDeformation);
        }

        /// <summary>
        /// Builds one degree of freedom per allowed type at the start node, then the same types in
        /// the same order at the end node.
        /// </summary>
        private DegreeOfFreedomCollection GetDegreesOfFreedom()
        {
            if (_startNode == null) { throw new Exception($"'{nameof(_startNode)}' is not set"); }
            if (_endNode == null) { throw new Exception($"'{nameof(_endNode)}' is not set"); }

            var degreeOfFreedomTypes = new List<DegreeOfFreedomType>();
            if (_allowStrongAxisBending)
            {
                degreeOfFreedomTypes.Add(DegreeOfFreedomType.ZDisplacement);
                degreeOfFreedomTypes.Add(DegreeOfFreedomType.YRotation);
            }
            if (_allowWeakAxisBending)
            {
                degreeOfFreedomTypes.Add(DegreeOfFreedomType.YDisplacement);
                degreeOfFreedomTypes.Add(DegreeOfFreedomType.ZRotation);
            }
            if (_allowElongation)
            {
                degreeOfFreedomTypes.Add(DegreeOfFreedomType.XDisplacement);
            }
            if (_allowTorsion)
            {
                degreeOfFreedomTypes.Add(DegreeOfFreedomType.XRotation);
                // Warping is added only when torsion is allowed and the section is thin-walled.
                if (_crossSection is ThinWalledCrossSection)
                {
                    degreeOfFreedomTypes.Add(DegreeOfFreedomType.Warping);
                }
            }

            // Indices follow list position. With every flag on and a section that is not
            // thin-walled there are six types, so the start node gets indices 0–5 and the end node
            // 6–11; a thin-walled section gives 0–6 and 7–13. A degree of freedom is flagged as
            // released when its type appears in that end's release list.
            var degreesOfFreedom = new List<DegreeOfFreedom>();
            // add degrees of freedom for first node
            foreach (var degreeOfFreedomType in degreeOfFreedomTypes)
            {
                degreesOfFreedom.Add(new DegreeOfFreedom(degreesOfFreedom.Count, _startNode, degreeOfFreedomType, _startReleases.Contains(degreeOfFreedomType)));
            }
            // add degrees of freedom for end node
            foreach (var degreeOfFreedomType in degreeOfFreedomTypes)
            {
                degreesOfFreedom.Add(new DegreeOfFreedom(degreesOfFreedom.Count, _endNode, degreeOfFreedomType, _endReleases.Contains(degreeOfFreedomType)));
            }

            return new DegreeOfFreedomCollection(degreesOfFreedom);
        }
    }
}
