/*
 * Computes the fire gas temperature for a chosen fire curve at a given time, then the net heat
 * flux into steel at a given temperature as the sum of a convective and a radiative part. Every
 * result is calculated once in the constructor and exposed as a read-only property. The convection
 * coefficient, the emissivity and configuration factors, and the Stefan–Boltzmann constant are
 * fixed values.
 */
using BelveZa.Steel.Library.Enums;
using System;

namespace BelveZa.Steel.Library.EN1991_1_2;
public class Section3_TemperatureAnalysis
{
    public double Alpha_c { get; } = 25;
    public double Phi { get; } = 1;
    public double Epsilon_m { get; } = 0.7;
    public double Epsilon_f { get; } = 1;
    public double Sigma { get; } = 5.67 * Math.Pow(10, -8);

    public Section3_TemperatureAnalysis(double steelTemperature, double time, FireType fireType)
    {
        SteelTemperature = steelTemperature;
        Time = time;
        FireType = fireType;
        // Order matters: both flux methods read Theata_g, and hnet sums hnet_c and hnet_r, so each
        // value must be assigned before the next step reads it.
        Theata_g = GetGasTemperature();
        hnet_r = GetEq3_3NetRadiativeFlux();
        hnet_c = GetEq3_2_NetConvectiveFlux();
        hnet = GetEq3_1HeatNetFlux();
    }

    public double SteelTemperature { get; }
    public double Time { get; }
    public FireType FireType { get; }
    public double hnet_c { get; }
    public double hnet_r { get; }
    public double hnet { get; }
    public double Theata_g { get; }

    private double GetEq3_1HeatNetFlux()
    {
        return hnet_c + hnet_r;
    }

    private double GetEq3_2_NetConvectiveFlux()
    {
        return Alpha_c * (Theata_g - SteelTemperature);
    }

    private double GetEq3_3NetRadiativeFlux()
    {
        // Adding 273 converts the Celsius temperatures to Kelvin before the fourth powers are
        // taken.
        return Phi * Epsilon_m * Epsilon_f * Sigma * (Math.Pow(Theata_g + 273, 4) - Math.Pow(SteelTemperature + 273, 4));
    }

    private double GetGasTemperature()
    {
        switch (FireType)
        {
            case FireType.StandardTemperatureCurve:
                return GetEq3_4GasTemperature();

            case FireType.ExternalFireCurve:
                return GetEq3_5GasTemperature();

            default:
                throw new Exception("Unknown Firetype");
        }
    }

    private double GetEq3_4GasTemperature()
    {
        // At Time 0 the log term is log10(1) = 0, so the gas temperature is 20.
        var value = 20 + 345 * Math.Log10(8 * Time + 1);
        return Math.Max(value, 20);
    }

    private double GetEq3_5GasTemperature()
    {
        var value = 660 * (1 - 0.687 * Math.Exp(-0.32 * Time)
                              - 0.313 * Math.Exp(-3.8 * Time)) + 20;
        return Math.Max(value, 20);
    }
}
