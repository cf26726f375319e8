/*
 * Runs a model's solve only after a licence check passes, through one shared instance that other
 * code gets from GetInsance. CalculateAsync checks for cancellation and the licence, then runs
 * Calculate on a thread-pool task, which checks both again before calling Solve.
 */
using System.Threading;
using System.Threading.Tasks;

using DaldaVo.DesktopUI.Enums;
using DaldaVo.DesktopUI.Exceptions;
using DaldaVo.Library.Extensions;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.Results;

namespace DaldaVo.DesktopUI.Services;

internal class CalculationService
{
    private static readonly CalculationService _instance = new();

    internal static CalculationService GetInsance() => _instance;

    private readonly LicenseService _licenseService = LicenseService.GetInstance();

    private CalculationService()
    {
    }

    internal async Task<DaldaVoResult> CalculateAsync(DaldaVoModel model, CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();

        // A licence failure here ends the call before any work is queued to the thread pool.
        CheckLicense(model);

        DaldaVoResult output = await Task.Run(() => Calculate(model, cancellationToken));

        return output;
    }

    internal DaldaVoResult Calculate(DaldaVoModel model, CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();

        CheckLicense(model);

        DaldaVoResult output = model.Solve(cancellationToken);

        return output;
    }

    /// <summary>
    /// Throws LicenseMissingException in a fixed order: an error message from the licence service
    /// comes first, then a missing licence, then a licence whose IsAllowedToCalculate rejects this
    /// model. It returns only when all three pass.
    /// </summary>
    internal void CheckLicense(DaldaVoModel model)
    {
        License? license = _licenseService.GetLicense();
        string? errorMessage = _licenseService.GetErrorMessage();
            if (errorMessage != null)
            throw new LicenseMissingException(license, errorMessage);
            if (license is null)
            throw new LicenseMissingException(license, "No license found. \n Please check your firewall settings");
        if (!license.IsAllowedToCalculate(model))
            throw new LicenseMissingException(license, "Your stater license has limited features. \n Please upgrade to Pro or change section section to HE300B to continue");

    }
}
