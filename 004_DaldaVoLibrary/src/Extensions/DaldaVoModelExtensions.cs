/*
 * Solves a model by choosing a solver adapter from the runtime type of its column properties,
 * asking that adapter for a calculation model, solving it with the cancellation token, and having
 * the same adapter convert the solver result back.
 */
using System;
using System.Threading;
using DaldaVo.Library.Adapters.SolverAdapters;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.Results;
using DaldaVo.Solver.Models;
using DaldaVo.Solver.Models.Results;

namespace DaldaVo.Library.Extensions;

public static class DaldaVoModelExtensions
{
    public static DaldaVoResult Solve(this DaldaVoModel model, CancellationToken cancellationToken = default)
    {
        // Null or any properties type not listed here reaches the discard arm and throws
        // NotImplementedException.
        ColumnSolverAdapter columnAdapter = model.ColumnProperties switch
        {
            DaldaVo.Library.Models.ColumnProperties.SteelColumnProperties => new SteelColumnSolverAdapter(model),
            DaldaVo.Library.Models.ColumnProperties.TimberColumnProperties => new TimberColumnSolverAdapter(model),
            DaldaVo.Library.Models.ColumnProperties.ConcreteColumnProperties =>
                new ConcreteColumnSolverAdapter(model),
            _ => throw new NotImplementedException()
        };

        var column = columnAdapter.GetCalculationModel();
        ColumnResult columnResult = column.Solve(cancellationToken);
        DaldaVoResult daldaVoResult = columnAdapter.ConvertResult(columnResult);
        return daldaVoResult;
    }
}
