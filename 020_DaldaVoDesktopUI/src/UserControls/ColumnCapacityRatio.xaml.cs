/*
 * Holds one normal load's strong-axis and weak-axis eccentricities together with its text label.
 */
using ScottPlot;
using ScottPlot.WPF;
using ScottPlot.Plottables;
using System.Windows;
using System.Windows.Controls;
using DaldaVo.Connector;

namespace DaldaVo.DesktopUI.UserControls;

/// <summary>
/// As a record struct, two instances are equal when all three values match.
/// </summary>
public readonly record struct NormalLoadEccentricity(double StrongAxisEccentricity, double WeakAxisEccentricity, string NormalLoadText);
