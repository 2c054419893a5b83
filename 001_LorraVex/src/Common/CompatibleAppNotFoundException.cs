/*
 * Defines a parameterless exception type deriving directly from Exception.
 */
using System;
namespace LorraVex.Common
{

    public class CompatibleAppNotFoundException : Exception
    {
        public CompatibleAppNotFoundException() : base()
        {
        }

    }
}
