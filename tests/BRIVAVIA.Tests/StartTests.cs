using Xunit;

namespace BRIVAVIA.Tests
{
    [Collection("addin")]
    public class StartTests
    {
        private readonly AddinSession mSession;
        public StartTests(AddinSession inSession) { mSession = inSession; }

        [Fact]
        public void StartReadsTheCatalogueFromTheBackEnd()
        {
            Assert.Equal(7, BRIVAVIAParoisManager.Get().CurrentParois.Count);
            Assert.NotEmpty(BRIVAVIAPropertyManager.Get().CurrentDictionnary);
        }
    }
}
