/*
 * Staged builders for loads, where the return type of each call limits which call can come next. A
 * nodal load first takes a node and then a single component. Only a force in global Z or Y can
 * then take an eccentricity and, after that, be built as a destabilizing load. An X force or any
 * moment goes straight to a plain Build. A distributed transverse load starts from an element.
 */
namespace MelsaBex.Library.Models.Loads
{
	public interface INodalLoadBuilderStep1
	{
		public INodalLoadBuilderStep2 WithNode(Node node);
	}

	public interface INodalLoadBuilderStep2
	{
		/// <summary>
		/// Z and Y forces lead to Step3, which keeps the eccentricity option open.
		/// </summary>
		public INodalLoadBuilderStep3 WithLoadInGlobalZDirection(double load);

		public INodalLoadBuilderStep3 WithLoadInGlobalYDirection(double load);

		/// <summary>
		/// An X force and all three moments skip the eccentricity stages.
		/// </summary>
		public INodalLoadBuilderFinalStep WithLoadInGlobalXDirection(double load);

		public INodalLoadBuilderFinalStep WithMomentAboutGlobalXAxis(double moment);

		public INodalLoadBuilderFinalStep WithMomentAboutGlobalYAxis(double moment);

		public INodalLoadBuilderFinalStep WithMomentAboutGlobalZAxis(double moment);
	}

	public interface INodalLoadBuilderStep3
	{
		/// <summary>
		/// Only this stage leads to BuildDestabilizingLoad for nodal loads.
		/// </summary>
		public INodalLoadBuilderStep4 WithEccentricityInLoadDirection(double eccentricityInLoadDirection);

		public NodalLoad Build();
	}

	public interface INodalLoadBuilderStep4
	{
		public DestabilizingNodalLoad BuildDestabilizingLoad();

		public NodalLoad Build();
	}

	public interface INodalLoadBuilderFinalStep
	{
		public NodalLoad Build();

	}

	public interface IDistributedTransverseLoadBuilderStep1
	{
		public IDistributedTransverseLoadBuilderStep2 WithElement(Element element);
	}

	public interface IDistributedTransverseLoadBuilderStep3
	{
		/// <summary>
		/// For distributed loads, setting the eccentricity opens BuildDestabilizingLoad in the
		/// final stage.
		/// </summary>
		public IDistributedTransverseLoadBuilderFinalStep WithEccentricityInLoadDirection(double eccentricityInLoadDirection);

		public ElementLoad Build();
	}

	public interface IDistributedTransverseLoadBuilderStep4
	{
		public ElementLoad Build();
	}

	public interface IDistributedTransverseLoadBuilderFinalStep
	{
		public DistributedDestabilizingElementLoad BuildDestabilizingLoad();
		public ElementLoad Build();

	}
}
