/*
 * Declares a class with no members or behaviour of its own.
 */
using Shared;
using Shared.MivaLin.Views.Converters;

namespace Shared
{
    public class ScoreReliabilityConverter
    {
    }
}
