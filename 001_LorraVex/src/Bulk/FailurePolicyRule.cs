/*
 * Links a failure policy to the exact exception types that trigger it.
 */
using System;
using System.Collections.Generic;

namespace LorraVex.Bulk
{
    public class FailurePolicyRule
    {
        public IEnumerable<Type> ExceptionTypes { get; set; }
        public IFailurePolicy Policy { get; set; }
    }
}
