using Xunit;

namespace SportsDriveRecorder.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void CardOpens()
        {
            using (var card = TestCard.Open())
            {
                Assert.Equal(2, card.TripList.Count);
            }
        }
    }
}
