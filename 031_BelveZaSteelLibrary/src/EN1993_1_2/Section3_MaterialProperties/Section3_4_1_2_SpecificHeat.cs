/*
 * Computes the specific heat ca of steel at a temperature Theta_a using four formulas, each tied
 * to its own temperature band. The constructor stores the temperature, checks that it lies in
 * 0–1200, and then evaluates ca once. Both values are read-only, so each temperature needs a new
 * instance.
 */
using Microsoft.VisualBasic;
using GarveZa.Library.Units;
using System;
using System.Runtime.Intrinsics.Arm;


namespace BelveZa.Steel.Library.EN1993_1_2.Section3_MaterialProperties
{
    public class Section3_4_1_2_SpecificHeat
    {
        public Section3_4_1_2_SpecificHeat(double theta_a)
        {
            Theta_a = theta_a;
            // The range check must run before getCa. On its own, getCa throws a generic Exception
            // only for negative input and accepts any value above 1200.
            CheckInput();
            ca = getCa();
        }
        public double Theta_a { get; }
        public double ca { get; }

        /// <summary>
        /// Bands are half-open, so 600 goes to Eq3_2b and 735 to Eq3_2c. Adjacent formulas meet at
        /// the edges: at 735 both b and c give 5000 (666 + 13002/3), and at 600 a and b both give
        /// about 760.
        /// </summary>
        private double getCa()
        {
            if(Theta_a >= 0 && Theta_a < 600)
            {
                return Eq3_2a();
            }
            else if(Theta_a >= 600 && Theta_a < 735)
            {
                return Eq3_2b();
            }
            else if(Theta_a >= 735 && Theta_a < 900)
            {
                return Eq3_2c();
            }
            else if(Theta_a >= 900)
            {
                return Eq3_2d();
            }
            else
            {
                throw new Exception("SteelTemperature out of range");
            }
        }

        private double Eq3_2a()
        {
           double ca = 425 + 7.73 * Math.Pow(10, -1) * Theta_a - 1.69 * Math.Pow(10, -3) * Math.Pow(Theta_a, 2) + 2.22 * Math.Pow(10, -6) * Math.Pow(Theta_a, 3);
           return ca;
        }
        private double Eq3_2b() 
        { 
            double ca = 666 + 13002 / (738 - Theta_a);
            return ca;
        }
        private double Eq3_2c() 
        { 
            double ca = 545 + 17820 / (Theta_a - 731);
            return ca;
        }
        private double Eq3_2d() 
        { 
            double ca = 650;
            return ca;
        } 

        private void CheckInput()
        {
            if (Theta_a < 0) throw new ArgumentException($"Theta_a value out of range - {Theta_a}");
            if (Theta_a > 1200) throw new ArgumentException($"Theta_a value out of range - {Theta_a}");
        }

    }
}
