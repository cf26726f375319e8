/*
 * Defines a mutable 2D point whose equality, hash and text all use values rounded to 10 decimals.
 */
namespace BelveZa.Concrete.BendingMomentCapacity.Library.Models;

public class Coordinate
{
    public Coordinate(double x, double y)
    {
        X = x;
        Y = y;
    }
    public double X { get; set; }
    public double Y { get; set; }

    public override bool Equals(object? obj)
    {
        if (obj == null || GetType() != obj.GetType())
        {
            return false;
        }
        else
        { 
            Coordinate other = (Coordinate)obj;
            // For example, 0.1 + 0.2 and 0.3 compare equal here because both round to 0.3.
            return Math.Round(X, 10) == Math.Round(other.X, 10) && Math.Round(Y, 10) == Math.Round(other.Y, 10);
        }
    }

    public override int GetHashCode()
    {
        // The same rounding as in Equals keeps equal points at equal hashes. Because X and Y are
        // settable, changing a point that sits in a hash set or dictionary key changes its hash.
        int hashX = Math.Round(X, 10).GetHashCode();
        int hashY = Math.Round(Y, 10).GetHashCode();
        return hashX ^ hashY;
    }

    public override string ToString()
    {
        return $"({Math.Round(X, 10)}, {Math.Round(Y, 10)})";
    }
}
