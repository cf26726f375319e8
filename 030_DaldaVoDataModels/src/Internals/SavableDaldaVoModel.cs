/*
 * Holds only a model version number, which can be set only during initialization.
 */
using System;

namespace DaldaVo.DataModels.Internals
{
    internal class SavableDaldaVoModel : ISavbleDaldaVoModel
    {
        public int Version { get; init; }
    }
}
