/*
 * Builds the SectionalForceInput that the graphics library needs to draw one diagram along the
 * member for one load case: shear, bending moment, normal force or deflection.
 * ConvertToGraphicsSectionalForces chooses the result set and passes along the result's
 * ValidDeflection flag. GetSectionalForces picks the builder for the requested diagram and sets
 * the fill and text flags. Each builder maps every SectionalForceResult to a SectionalForce at its
 * location with a formatted label. Unlike the reactions path, missing data here gives null rather
 * than an empty input.
 */
using DaldaVo.DesktopUI.Enums;
using DaldaVo.Graphics.Library.Models.InputModels;
using DaldaVo.Library.Models.Results;

namespace DaldaVo.DesktopUI.Services.GraphicsConverters;

internal static class SectionalForcesConverter
{
    internal static SectionalForceInput? ConvertToGraphicsSectionalForces(DaldaVoResult? daldaVoResult, object LoadCaseObject,
        ResultType? resultType, CanvasDisplayOptions canvasDisplayOption, ColumnAxisType columnAxisType)
    {
        // Null is returned when there is no result object or when GetResult finds nothing for this
        // load case.
        if (daldaVoResult is not null)
        {
            ICalculationResult? calculationResult = daldaVoResult.GetResult(LoadCaseObject);
            if (calculationResult is not null)
            {
                // The result set is chosen as for reactions: null means the default FEA result,
                // SecondOrderResult means the second-order set, and any other value means the
                // first-order set. A missing second-order set passes null on and ends as a null
                // return. ValidDeflection becomes showTexts, but only the displacement diagram
                // uses it.
                if (resultType is null)
                    return GetSectionalForces(calculationResult.GetDefaultFEAResult().SectionalForces, canvasDisplayOption,
                        columnAxisType, calculationResult.ValidDeflection);
                else if (resultType is not null && resultType == ResultType.SecondOrderResult)
                    return GetSectionalForces(calculationResult.SecondOrderResult?.SectionalForces, canvasDisplayOption,
                        columnAxisType, calculationResult.ValidDeflection);
                else
                    return GetSectionalForces(calculationResult.FirstOrderResult.SectionalForces, canvasDisplayOption,
                        columnAxisType, calculationResult.ValidDeflection);
            }
        }

        return null;
    }

    private static SectionalForceInput? GetSectionalForces(IEnumerable<SectionalForceResult>? sectionalForceResults,
        CanvasDisplayOptions canvasDisplayOption, ColumnAxisType columnAxisType, bool showTexts)
    {
        // This list stays empty for display options other than the four diagrams, and such options
        // still return an input with fill off and texts on.
        List<SectionalForce> sectionalForceInputs = new();

        if (sectionalForceResults is not null)
        {
            if (canvasDisplayOption == CanvasDisplayOptions.ShearForce)
            {
                //Shear Force
                sectionalForceInputs = GetShearSectionalForce(sectionalForceResults, columnAxisType);
            }
            else if (canvasDisplayOption == CanvasDisplayOptions.BendingMoment)
            {
                //Bending Moment
                sectionalForceInputs = GetBendingMomentSectionalForce(sectionalForceResults, columnAxisType);
                // Bending moment diagrams are filled and always labelled.
                return new SectionalForceInput(sectionalForceInputs, fill: true, showTexts: true);
            }
            else if (canvasDisplayOption == CanvasDisplayOptions.NormalForce)
            {
                //Normal Force
                sectionalForceInputs = GetNormalForceSectionalForce(sectionalForceResults, columnAxisType);
            }
            else if (canvasDisplayOption == CanvasDisplayOptions.Displacement)
            {
                //Deflection
                sectionalForceInputs = GetDeflectionSectionalForce(sectionalForceResults, columnAxisType);
                // Deflection diagrams are filled, and their labels appear only when the result
                // reports a valid deflection.
                return new SectionalForceInput(sectionalForceInputs, fill: true, showTexts: showTexts);
            }

            // Shear force and normal force diagrams reach this line and are drawn unfilled with
            // labels.
            return new SectionalForceInput(sectionalForceInputs, fill: false, showTexts: true);
        }
        
        // This is reached only when the chosen result set has no sectional forces.
        return null;
    }
    
    /// <summary>
    /// Return sectional force type Shear force
    /// </summary>
    /// <param name="sectionalForces"></param>
    /// <param name="columnAxisType"></param>
    /// <returns></returns>
    private static List<SectionalForce> GetShearSectionalForce(IEnumerable<SectionalForceResult> sectionalForces, ColumnAxisType columnAxisType)
    {
        // An axis type other than WeakAxis or StrongAxis leaves this list empty.
        List<SectionalForce> output = new();
        
        if (columnAxisType == ColumnAxisType.WeakAxis)
        {
            // Both the shear force and the design shear force are snapped to zero by
            // Round0SectionalForce, but the label is formatted from the unrounded shear force.
            foreach (var f in sectionalForces)
                output.Add(new SectionalForceShearForce(f.Location, Round0SectionalForce(f.WeakAxisShearForce),
                                                        Round0SectionalForce(f.WeakAxisDesignShearForce),
                                                        UnitService.ForceConverter.GetDisplayString(f.WeakAxisShearForce)));
        }
        else if (columnAxisType == ColumnAxisType.StrongAxis)
        {
            foreach (var f in sectionalForces)
                output.Add(new SectionalForceShearForce(f.Location, Round0SectionalForce(f.StrongAxisShearForce),
                                                        Round0SectionalForce(f.StrongAxisDesignShearForce),
                                                        UnitService.ForceConverter.GetDisplayString(f.StrongAxisShearForce)));
        }
        
        return output;
    }

    private static List<SectionalForce> GetBendingMomentSectionalForce(IEnumerable<SectionalForceResult> sectionalForces, ColumnAxisType columnAxisType)
    {
        List<SectionalForce> output = new();
        
        if (columnAxisType == ColumnAxisType.WeakAxis)
        {
            // The plotted moment is snapped to zero when near zero, while the label uses the raw
            // value.
            foreach (var f in sectionalForces)
                output.Add(new SectionalForce(f.Location, Round0SectionalForce(f.WeakAxisBendingMoment),
                    UnitService.BendingMomentConverter.GetDisplayString(f.WeakAxisBendingMoment)));
        }
        else if (columnAxisType == ColumnAxisType.StrongAxis)
        {
            foreach (var f in sectionalForces)
                output.Add(new SectionalForce(f.Location, Round0SectionalForce(f.StrongAxisBendingMoment),
                    UnitService.BendingMomentConverter.GetDisplayString(f.StrongAxisBendingMoment)));
        }
        
        return output;
    }

    private static List<SectionalForce> GetDeflectionSectionalForce(IEnumerable<SectionalForceResult> sectionalForces, ColumnAxisType columnAxisType)
    {
        List<SectionalForce> output = new();
        
        if (columnAxisType == ColumnAxisType.WeakAxis)
        {
            // The plotted value is the deflection plus the shrinkage deflection, with no snapping
            // to zero. For example, 2.0 plus 0.5 plots 2.5, and the label formats 2.5 through
            // GeometryConverter.
            foreach (var f in sectionalForces)
                output.Add(new SectionalForce(f.Location,
                    f.WeakAxisDeflection + f.WeakAxisDeflectionFromShrinkage,
                    UnitService.GeometryConverter.GetDisplayString((f.WeakAxisDeflection + f.WeakAxisDeflectionFromShrinkage))));
        }
        else if (columnAxisType == ColumnAxisType.StrongAxis)
        {
            foreach (var f in sectionalForces)
                output.Add(new SectionalForce(f.Location,
                    f.StrongAxisDeflection + f.StrongAxisDeflectionFromShrinkage,
                    UnitService.GeometryConverter.GetDisplayString((f.StrongAxisDeflection + f.StrongAxisDeflectionFromShrinkage))));
        }
        
        return output;
    }

    private static List<SectionalForce> GetNormalForceSectionalForce(IEnumerable<SectionalForceResult> sectionalForces, ColumnAxisType columnAxisType)
    {
        List<SectionalForce> output = new();
        
        // Normal force does not depend on the axis, so columnAxisType is never read and every
        // result is mapped.
        foreach(var f in sectionalForces)
            output.Add(new SectionalForce(f.Location, Round0SectionalForce(f.NormalForce), UnitService.ForceConverter.GetDisplayString(f.NormalForce)));
        
        return output;
    }


    /// <summary>
    /// Returns 0 when the value rounds to 0, otherwise the value itself
    /// </summary>
    /// <param name="sectionalForce"></param>
    /// <returns></returns>
    private static double Round0SectionalForce(double sectionalForce, int digit = 7)
    {
        //used to round numbers to 0 when it is less so that graph would work as expected.
        //used in getting sectional forces
        if (Math.Round(sectionalForce, digit) == 0)
            return 0;
        else
            return sectionalForce;
    }
}
