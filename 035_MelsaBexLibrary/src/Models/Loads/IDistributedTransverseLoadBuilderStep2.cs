namespace MelsaBex.Library.Models.Loads;

/// <summary>
/// The loading step; transverse loads lead to step 3, torsion and axial loads to step 4.
/// </summary>
public interface IDistributedTransverseLoadBuilderStep2
{
    /// <summary>
    /// Specifies the distributed load in 2. principal direction (DoF: z-Displacement)
    /// </summary>
    /// <param name="loadAtStart">Load which is applied at the start of the element</param>
    /// <param name="loadAtEnd">Load which is applied at the end of the element</param>
    /// <returns>Step 3 interface (next builder step)</returns>
    public IDistributedTransverseLoadBuilderStep3 WithStrongAxisLoading(double loadAtStart, double loadAtEnd);

    /// <summary>
    /// Specifies the distributed uniform load in 2. principal direction (DoF: z-Displacement)
    /// </summary>
    /// <param name="load">Distributed load</param>
    /// <returns>Step 3 interface (next builder step)</returns>
    public IDistributedTransverseLoadBuilderStep3 WithStrongAxisLoading(double load);

    /// <summary>
    /// Specifies the distributed load in 1. principal direction (DoF: y-Displacement)
    /// </summary>
    /// <param name="loadAtStart">Load which is applied at the start of the element</param>
    /// <param name="loadAtEnd">Load which is applied at the end of the element</param>
    /// <returns>Step 3 interface (next builder step)</returns>
    public IDistributedTransverseLoadBuilderStep3 WithWeakAxisLoading(double loadAtStart, double loadAtEnd);

    /// <summary>
    /// Specifies the distributed uniform load in 1. principal direction (DoF: y-Displacement)
    /// </summary>
    /// <param name="load">Distributed load</param>
    /// <returns>Step 3 interface (next builder step)</returns>
    public IDistributedTransverseLoadBuilderStep3 WithWeakAxisLoading(double load);

    /// <summary>
    /// Specifies the distributed load magnitude about the DoF: x-Rotation
    /// </summary>
    /// <param name="torsionAtStart">Load which is applied at the start of the element</param>
    /// <param name="torsionAtEnd">Load which is applied at the end of the element</param>
    /// <returns>Step 4 interface (next builder step)</returns>
    public IDistributedTransverseLoadBuilderStep4 WithTorsion(double torsionAtStart, double torsionAtEnd);

    /// <summary>
    /// Specifies the uniform distributed load magnitude about the DoF: x-Rotation
    /// </summary>
    /// <param name="torsion">Distributed load magnitude of torsional moment</param>
    /// <returns>Step 4 interface (next builder step)</returns>
    public IDistributedTransverseLoadBuilderStep4 WithTorsion(double torsion);

    /// <summary>
    /// Specifies the distributed load in x-direction (DoF: x-Displacement)
    /// </summary>
    /// <param name="loadAtStart">Load which is applied at the start of the element</param>
    /// <param name="loadAtEnd">Load which is applied at the end of the element</param>
    /// <returns>Step 4 interface (next builder step)</returns>
    public IDistributedTransverseLoadBuilderStep4 WithAxialLoad(double loadAtStart, double loadAtEnd);

    /// <summary>
    /// Specifies the uniform load in x-direction (DoF: x-Displacement)
    /// </summary>
    /// <param name="load">Distributed load magnitude of axial load</param>
    /// <returns>Step 4 interface (next builder step)</returns>
    public IDistributedTransverseLoadBuilderStep4 WithAxialLoad(double load) => this.WithAxialLoad(load, load);

    public IDistributedTransverseLoadBuilderStep4 WithStrongAxisBending(double moment);

    public IDistributedTransverseLoadBuilderStep4 WithWeakAxisBending(double moment);
}
