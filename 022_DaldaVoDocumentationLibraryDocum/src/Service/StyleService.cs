/*
 * Provides a single shared StyleService, a Styles subclass created by the static field
 * initializer. The private constructor means GetInstance is the only way to get it.
 */
using Colors = MigraDocCore.DocumentObjectModel.Colors;
using EvmeLia.Migradoc.Standard.Library.Models;

namespace DaldaVo.Documentation.Library.Documentation.Service
{
    class StyleService : Styles
    {
        public static StyleService GetInstance()
        {
            return _instance;
        }

        private StyleService()
        {

        }

        private static readonly StyleService _instance = new StyleService();
    }
}
