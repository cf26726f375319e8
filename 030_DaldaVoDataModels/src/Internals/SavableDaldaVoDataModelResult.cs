/*
 * Holds only a result version number, which can be set only during initialization.
 */
using System;

namespace DaldaVo.DataModels.Internals
{
    internal class SavableDaldaVoDataModelResult : ISavableDaldaVoDataModelResult
    {
        public int Version { get; init; }
    }
}
