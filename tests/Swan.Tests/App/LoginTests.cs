using Xunit;

namespace Swan.Tests.App
{
    public class LoginTests : AppTest
    {
        public LoginTests(ServerFixture server) : base(server)
        {
        }

        [Fact]
        public void UserWithOneProductTypeGoesToTheMainMenu()
        {
            LogIn();
            Assert.Equal("MainMenuView", Screen);
        }
    }
}
