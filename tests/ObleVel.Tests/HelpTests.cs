/*
 * Taps the Help screen's buttons from Home and checks what the host printed for each: a composed
 * email, a text message or a browser address.
 */
namespace ObleVel.Tests;

[Collection("app")]
public class HelpTests(AppFixture app)
{
    [Fact]
    public void FAQByEmailComposesAnEmailToSupport()
    {
        app.Home();

        Assert.Contains("[mail] to support@account-service.example: LormeVia FAQ: Please send me the LormeVia FAQ.", app.Type("tap Help", "tap FAQ by email"));
    }

    [Fact]
    public void TextUsComposesATextToThePagesNumber()
    {
        app.Home();

        // Only the recipient number is checked, not the message text.
        Assert.Contains("[text message] to 15555550100:", app.Type("tap Help", "tap Text us"));
    }

    [Theory]
    [InlineData("FAQ", "faq.html")]
    [InlineData("User Manual", "user-manual.html")]
    [InlineData("Learning Center", "learning-center.html")]
    public void EachHelpLinkOpensInTheBrowser(string button, string page)
    {
        app.Home();

        Assert.Contains("[browser] opens https://www.vendor-site.example/Applications/FuelTax/" + page, app.Type("tap Help", "tap " + button));
    }
}
