/*
 * Requires implementing model types to expose a read-only integer Version.
 */
using System;

namespace DaldaVo.DataModels.Internals
{
    internal interface ISavbleDaldaVoModel
    {
        public int Version { get; }
    }
}
