// Stand-in for the Jayrock JSON library, written for this project.
// The project's code only imports Jayrock.Json.Conversion; this empty type makes the namespace exist.
namespace Jayrock.Json.Conversion
{
    internal static class ConversionNamespace
    {
    }
}
