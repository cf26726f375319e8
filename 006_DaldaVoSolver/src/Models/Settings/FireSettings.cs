/*
 * Abstract base that records which of the four sides are exposed to fire. Subclasses add either a
 * temperature or a time.
 */
namespace DaldaVo.Solver.Models.Settings
{
    public abstract class FireSettings
    {
        public FireSettings(bool topIsFireExposed, bool bottomIsFireExposed, bool rightSideIsFireExposed, bool leftSideIsFireExposed)
        {
            // Throws a plain Exception when all four flags are false. For example, only
            // bottomIsFireExposed true passes.
            if(!topIsFireExposed && !bottomIsFireExposed && !rightSideIsFireExposed && !leftSideIsFireExposed)
                throw new Exception("Atleast one fireside must be set");
            
            TopIsFireExposed = topIsFireExposed;
            BottomIsFireExposed = bottomIsFireExposed;
            RightSideIsFireExposed = rightSideIsFireExposed;
            LeftSideIsFireExposed = leftSideIsFireExposed;
        }

        public bool TopIsFireExposed { get; }
        public bool BottomIsFireExposed { get; }
        public bool RightSideIsFireExposed { get; }
        public bool LeftSideIsFireExposed { get; }
    }
}
