/*
 * Computes the internal response of a concrete cross-section with longitudinal bars for one
 * neutral axis angle. Construction rotates the section and the bars about the original centroid by
 * that angle, or by an angle found with NeutralAxisAngleFinder, and then splits the rotated
 * outline into trapezoidal layers. The neutral axis depth is found on first request by a
 * Brent's-method search against the axial load. The concrete contribution, bar contributions,
 * forces and reactions are then each computed once from that depth and cached. The shared
 * stress-strain object has its xNeutralAxis set to the current depth before each contribution is
 * built, so all results use the same depth.
 */
using MathNet.Numerics;
using BelveZa.Concrete.BendingMomentCapacity.Library.Exceptions;
using BelveZa.Concrete.BendingMomentCapacity.Library.Logger;
using BelveZa.Concrete.BendingMomentCapacity.Library.Models;
using BelveZa.Concrete.BendingMomentCapacity.Library.Services;
using BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Concrete.BendingMomentCapacity.Library;

public static class CalculationSettings
{
    public static bool UseEffectiveStressInReinforcement { get; set; } = true;
}

public class ConcreteSectionCalculator
{
    /// <summary>
    /// Finds the neutral axis angle first with NeutralAxisAngleFinder from the unrotated inputs,
    /// then runs the angle-taking constructor with that angle.
    /// </summary>
    public ConcreteSectionCalculator(ConcreteSection concreteSection, List<LongitudinalReinforcement> longitudinalReinforcements, Loads loads, IStressStrainRelations stressStrainRelations, TrapezoidalDecomposition trapezoidalDecomposition, MethodCallLoggingModel parentMethodCall)
        : this(concreteSection, longitudinalReinforcements, loads, new NeutralAxisAngleFinder(concreteSection, longitudinalReinforcements, loads, stressStrainRelations, trapezoidalDecomposition, parentMethodCall).NeutralAxisAngleInDegrees, stressStrainRelations, trapezoidalDecomposition, parentMethodCall)
    {

    }

    /// <summary>
    /// The rotated geometry and layers are built in SetProperties and checked afterwards.
    /// trapezoidalDecomposition and parentMethodCall may be null; a null decomposition is replaced
    /// by a default one.
    /// </summary>
    public ConcreteSectionCalculator(ConcreteSection concreteSection, List<LongitudinalReinforcement> longitudinalReinforcements, Loads loads, double neutralAxisAngleInDegrees, IStressStrainRelations stressStrainRelations, TrapezoidalDecomposition trapezoidalDecomposition = null, MethodCallLoggingModel parentMethodCall = null)
    {
        this.ConcreteSection = concreteSection;
        // ToList gives this calculator its own list, so later adds or removes on the caller's list
        // do not change it, though the bar objects are the same references.
        this.LongitudinalReinforcements = longitudinalReinforcements.ToList();
        this.Loads = loads;
        this.StressStrainRelations = stressStrainRelations;
        this.NeutralAxisAngleInDegrees = neutralAxisAngleInDegrees;
        this._trapezoidalDecomposition = trapezoidalDecomposition ?? new TrapezoidalDecomposition();
        this.parentMethodCall = parentMethodCall;

        this.SetProperties();

        if (this.RotatedConcreteSection == null) throw new ArgumentNullException($"{nameof(RotatedConcreteSection)} cannot be null");
        if (this.RotatedLongitudinalReinforcements == null) throw new ArgumentNullException($"{nameof(RotatedLongitudinalReinforcements)} cannot be null");
        if (this.Layers == null) throw new ArgumentNullException($"{nameof(Layers)} cannot be null");
    }

    /// <summary>
    /// Stays null until the depth is first computed or set by OverrideNeutralAxisDepth; the other
    /// cached results below stay null until first requested.
    /// </summary>
    private double? _neutralAxisDepth = default;
    private Reaction _reaction = null;
    private List<ReinforcementContribution> _reinforcementContributions = null;
    private ConcreteContribution _concreteContribution = null;
    private Forces _forces = null;
    private MethodCallLoggingModel parentMethodCall = null;
    private TrapezoidalDecomposition _trapezoidalDecomposition;

    public ConcreteSection ConcreteSection { get; }
    public List<LongitudinalReinforcement> LongitudinalReinforcements { get; }
    public Loads Loads { get; }
    public IStressStrainRelations StressStrainRelations { get; }
    private double NeutralAxisAngleInDegrees { get; }
    private double NeutralAxisAngleInRadians { get; set; }
    public ConcreteSection RotatedConcreteSection { get; set; }
    public List<LongitudinalReinforcement> RotatedLongitudinalReinforcements { get; set; }
    private List<ConcreteLayer> Layers { get; set; }

    public double GetTotalRotatedConcreteSectionDepth()
    {
        // Sum of LayerDepth over every trapezoid layer of the rotated outline.
        return this.Layers.Sum(item => item.LayerDepth);
    }

    public double GetNeutralAxisAngleInDegrees()
    {
        return this.NeutralAxisAngleInDegrees;
    }

    public double GetNeutralAxisAngleInRadians()
    {
        return this.NeutralAxisAngleInRadians;
    }

    public double GetNeutralAxisDepth()
    {
        if (!this._neutralAxisDepth.HasValue)
        {
            // The search uses the rotated layers, a copy of the rotated bar list, Loads.AxialForce
            // and the law's Epsilon_cu; it runs only once per calculator unless the depth is
            // overridden.
            var neutralAxisDepthFinder = new NeutralAxisDepthUsingBrentsMethod(this.Layers, this.RotatedLongitudinalReinforcements.ToList(), this.Loads.AxialForce, this.StressStrainRelations, this.StressStrainRelations.Epsilon_cu, this.parentMethodCall);
            this._neutralAxisDepth = neutralAxisDepthFinder.FindNeutralAxisDepth();
        }
        return this._neutralAxisDepth.Value;
    }

    internal void OverrideNeutralAxisDepth(double neutralAxisDepth)
    {
        // The stress-strain object's xNeutralAxis is not changed here; each contribution getter
        // sets it from GetNeutralAxisDepth before use, so the new depth takes effect on the next
        // request.
        this._neutralAxisDepth = neutralAxisDepth;
        // Clear cached results so they are recomputed at the new depth
        this._reaction = null;
        this._reinforcementContributions = null;
        this._concreteContribution = null;
        this._forces = null;
    }

    public Reaction GetReactions()
    {
        if (this._reaction == null)
        {
            var concreteContribution = this.GetConcreteContribution();
            var reinforcementContributions = this.GetReinforcementContribution();

            // Bars are grouped by the sign of their force because GetReinforcementReactions
            // rejects mixed signs; bars with a force of exactly zero fall into neither group.
            var tensionReaction = this.GetReinforcementReactions(reinforcementContributions.Where(item => item.Force > 0));
            var tensionAxialForceReaction = tensionReaction.axialForceReaction;
            var tensionMomentReaction = tensionReaction.momentReaction;

            var compressionReaction = this.GetReinforcementReactions(reinforcementContributions.Where(item => item.Force < 0));
            var compressionAxialForceReaction = compressionReaction.axialForceReaction;
            var compressionMomentReaction = compressionReaction.momentReaction;

            var axialForceReaction = tensionAxialForceReaction + compressionAxialForceReaction;
            var momentReaction = tensionMomentReaction + compressionMomentReaction;

            var concreteAxialForceReaction = 0d;
            var concreteMomentReaction = 0d;

            // With zero concrete force the concrete terms stay 0 and the rotation of its
            // eccentricity is skipped.
            if (concreteContribution.Force != 0)
            {
                // The concrete eccentricity is in the rotated frame. Rotating it by the negative
                // angle returns it to the original axes, where its Y gives the axial-force term
                // and its X gives the moment term.
                var momentArmConcrete = GeometryService.Rotate(
                    [concreteContribution.MomentEccConcrete],
                    -1 * this.NeutralAxisAngleInRadians
                )
                .First();

                concreteAxialForceReaction = concreteContribution.Force * momentArmConcrete.Y;
                concreteMomentReaction = concreteContribution.Force * momentArmConcrete.X;
            }

            // Both moment terms are stored with their sign flipped, while the axial-force terms
            // keep their sign.
            this._reaction = new Reaction(concreteAxialForceReaction, -concreteMomentReaction, axialForceReaction, -momentReaction);
        }
        return this._reaction;
    }

    private (double axialForceReaction, double momentReaction) GetReinforcementReactions(IEnumerable<ReinforcementContribution> reinforcementContributions)
    {
        // The force is summed before the sign check; the caller must pass bars of one sign only,
        // or an exception is thrown.
        var force = reinforcementContributions.Sum(item => item.Force);
        if (reinforcementContributions.Any(item => item.Force > 0) && reinforcementContributions.Any(item => item.Force < 0))
        {
            throw new Exception("Sort reinforcement contributions in Tension and compression before using this method");
        }
        var axialForceReaction = 0d;
        var momentReaction = 0d;

        if (force != 0)
        {
            var sumOfMomentReinforcementX = reinforcementContributions.Sum(item => item.Mx);
            var sumOfMomentReinforcementY = reinforcementContributions.Sum(item => item.My);

            // Dividing the summed moments by the total force gives the force-weighted position of
            // the group relative to the rotated centroid, with Mx paired with CCentY and My with
            // CCentX. Example: forces 10 and 30 with Mx 20 and 90 give 110 / 40 = 2.75, minus
            // CCentY.
            var sumOfMomentEccX = sumOfMomentReinforcementX / force - this.RotatedConcreteSection.CCentY;
            var sumOfMomentEccY = sumOfMomentReinforcementY / force - this.RotatedConcreteSection.CCentX;

            // The new Coordinate takes the My-based value as X and the Mx-based value as Y, and is
            // then rotated back to the original axes by the negative angle.
            var momentArm = GeometryService.Rotate([new Coordinate(sumOfMomentEccY, sumOfMomentEccX)], -1 * this.NeutralAxisAngleInRadians).First();

            axialForceReaction = force * momentArm.Y;
            momentReaction = force * momentArm.X;
        }

        return (axialForceReaction, momentReaction);
    }

    public List<ReinforcementContribution> GetReinforcementContribution()
    {
        if (this._reinforcementContributions == null)
        {
            this._reinforcementContributions = new List<ReinforcementContribution>();

            // Bar depth is measured down from the highest point of the rotated outline, so a bar
            // 30 below yMax has a depth of 30.
            var yMax = this.RotatedConcreteSection.Coordinates.Max(item => item.Y);

            foreach (var rotatedReinforcement in this.RotatedLongitudinalReinforcements)
            {
                // The shared object is set to the current depth before each bar because
                // GetDisplacedConcreteStress reads xNeutralAxis. An empty bar list caches an empty
                // result.
                this.StressStrainRelations.xNeutralAxis = this.GetNeutralAxisDepth();
                var reinforcementDepth = yMax - rotatedReinforcement.Coordinate.Y;

                var reinforcementConcreteStress = this.StressStrainRelations.GetDisplacedConcreteStress(reinforcementDepth, rotatedReinforcement.Diameter);

                // Every bar gets the same EpsilonAtTop and neutral axis depth, together with the
                // concrete stress that the bar displaces.
                this._reinforcementContributions.Add(new ReinforcementContribution(rotatedReinforcement, yMax, this.StressStrainRelations.EpsilonAtTop, reinforcementConcreteStress, this.GetNeutralAxisDepth()));
            }
        }

        return this._reinforcementContributions;
    }

    public ConcreteContribution GetConcreteContribution()
    {
        if (this._concreteContribution == null)
        {
            // This must come before the ConcreteContribution constructor so that concrete stresses
            // are evaluated at this calculator's depth and not at a depth left on the shared
            // object by another user.
            this.StressStrainRelations.xNeutralAxis = this.GetNeutralAxisDepth();
            this._concreteContribution = new ConcreteContribution(this.RotatedConcreteSection, Layers, this.StressStrainRelations);
        }
        return this._concreteContribution;
    }

    public Forces GetForces()
    {
        if (this._forces == null)
        {
            var yMax = this.RotatedConcreteSection.Coordinates.Max(item => item.Y);
            // Built from both cached contributions and the top of the rotated outline; the first
            // call may trigger the neutral axis search.
            this._forces = new Forces(this.GetReinforcementContribution(), this.GetConcreteContribution(), yMax);
        }
        return this._forces;
    }

    internal EquilibriumValidator GetEquilibriumValidator()
    {
        // Not cached: each call builds a new validator, though it uses the cached reaction and
        // forces.
        var reaction = this.GetReactions();
        var forces = this.GetForces();
        var equilibriumValidator = new EquilibriumValidator(reaction, this.Loads, forces);
        return equilibriumValidator;
    }

    private void SetProperties()
    {
        // Converts degrees to radians; for example, 90 degrees gives pi/2.
        this.NeutralAxisAngleInRadians = this.NeutralAxisAngleInDegrees * Math.PI / 180;

        // The section is rotated about the unrotated section's centroid, and the bars use the same
        // centre, so section and bars stay aligned.
        var rotatedConcreteSectionCoordinates = GeometryService.RotateAroundCenter(this.ConcreteSection.Coordinates, this.NeutralAxisAngleInRadians, this.ConcreteSection.CCentX, this.ConcreteSection.CCentY);
        this.RotatedConcreteSection = new ConcreteSection(rotatedConcreteSectionCoordinates);

        // The bars also receive the highest Y of the rotated outline.
        this.RotatedLongitudinalReinforcements = this.LongitudinalReinforcements.RotateAroundCenter(this.NeutralAxisAngleInRadians, this.ConcreteSection.CCentX, this.ConcreteSection.CCentY, this.RotatedConcreteSection.GetYMax());
 
        // SetValues runs on the new layers before anything reads them.
        this.Layers = this._trapezoidalDecomposition.ComputeTrapezoidalLayers(rotatedConcreteSectionCoordinates);
        this.Layers.SetValues();
    }
}
