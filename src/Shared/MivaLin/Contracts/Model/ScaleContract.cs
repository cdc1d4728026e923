/*
 * Readings for one scale: the last, maximum and minimum weight plus an error value, all stored as
 * doubles.
 */
using System;

namespace Shared.MivaLin.Contracts.Model
{
    public class ScaleContract
    {
        public long id { get; set; }
        public Double lastWeight { get; set; }
        public Double maxWeight { get; set; }
        public Double minWeight { get; set; }
        public Double error { get; set; }
    }
}
