/*
 * Id and DisplayName go to JSON but Predicate is ignored, so a deserialized Filter has a null
 * Predicate.
 */
using System;
using Newtonsoft.Json;
using NordeTor.BL.Interfaces;

namespace NordeTor.BL.Models
{
    public class Filter : IFilerCriteria
    {
        public int Id { get; set; }
        public string DisplayName { get; set; }

        [JsonIgnore] public Func<IDeviceInfo, bool> Predicate { get; set; }
    }
}
