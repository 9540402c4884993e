/*
 * Checks the home-screen promo component against a local promo server that serves a store link and
 * a 16-byte picture. Each test resets the engine, opens HOME with a chosen promo path, plays three
 * steps and inspects the component found under "Promo".
 */
using UnityEngine;
using Xunit;

// The promo banner, against the promo stand-in on 127.0.0.1.
public class PromoTests : System.IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own server, which Dispose
    /// closes.
    /// </summary>
    readonly PromoServer promo = new PromoServer("market://details?id=parking", new byte[16]);

    public PromoTests() => Engine.Reset();

    public void Dispose() => promo.Dispose();

    [Fact]
    public void BannerShowsTheServedPictureAndOpensTheMarketOnce()
    {
        var banner = OpenHome(promo.Url + "/autopromo");
        Assert.True(banner.banniere.gameObject.activeSelf);
        Assert.Equal(new byte[16], banner.banniere.texture.bytes);
        Scenes.Tap(banner.gameObject);
        Assert.Equal("market://details?id=parking", Application.openedURL);
        // Cleared so that the null check below proves the second tap opens nothing.
        Application.openedURL = null;
        Scenes.Tap(banner.gameObject, mouse: true);
        Assert.Null(Application.openedURL);
    }

    [Fact]
    public void AReplyWithoutTheSeparatorShowsNoBanner()
    {
        var banner = OpenHome(promo.Url + "/picture");
        Assert.False(banner.banniere.gameObject.activeSelf);
        Assert.False(banner.hasloaded);
    }

    static getAutoPromo OpenHome(string promoURL)
    {
        Scenes.promoURL = promoURL;
        Scenes.Open("HOME");
        Scenes.Play(3);
        return Scenes.Find<getAutoPromo>("Promo");
    }
}
