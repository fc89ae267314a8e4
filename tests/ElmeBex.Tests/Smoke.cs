using ElmeBex.Maths;
using Xunit;
namespace ElmeBex.Tests
{
    public class Smoke { [Fact] public void Parses() { Assert.True(FHDouble.FromString("1,5", out double v)); Assert.Equal(1.5, v); } }
}
