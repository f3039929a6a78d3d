/*
 * Tests check that handlers added to the stub's OnWavesSettingChanged event are called once for
 * each setting change. They also check that removing a handler stops its calls, and that removing
 * a handler that was never added changes nothing. Disposing the device silences every handler.
 */
using MaxxAudioWrapperLib;
using Xunit;

public class SettingChangedTests
{
    [Fact]
    public void EachHandlerHearsAChangeUntilItIsRemoved()
    {
        var device = new WavesDeviceStub();
        WavesAPI api = device;
        int first = 0, second = 0;
        IWavesEvents_OnWavesSettingChangedEventHandler firstHandler = () => first++;
        // Removing before any add must not throw or leave a later add uncounted; the first
        // assertion expects (1, 1).
        api.OnWavesSettingChanged -= firstHandler;
        api.OnWavesSettingChanged += firstHandler;
        api.OnWavesSettingChanged += () => second++;
        api.SetEffectsOn(true);
        Assert.Equal((1, 1), (first, second));

        // A new lambda was never added, so both handlers stay subscribed and each counts the next
        // change.
        api.OnWavesSettingChanged -= () => { };
        api.SetEqualizerBandGain(0, 3.0);
        Assert.Equal((2, 2), (first, second));

        api.OnWavesSettingChanged -= firstHandler;
        api.AppendUserPreset("Mine");
        Assert.Equal((2, 3), (first, second));
        device.Dispose();
    }

    [Fact]
    public void AnAddAfterTheLastRemoveIsHeardOnce()
    {
        var device = new WavesDeviceStub();
        WavesAPI api = device;
        int heard = 0;
        IWavesEvents_OnWavesSettingChangedEventHandler handler = () => heard++;
        api.OnWavesSettingChanged += handler;
        api.OnWavesSettingChanged -= handler;
        api.SetCaptureEffectsOn(true);
        Assert.Equal(0, heard);

        // The earlier remove must leave nothing behind, so one add yields exactly one call.
        api.OnWavesSettingChanged += handler;
        api.SetCaptureEffectsOn(false);
        Assert.Equal(1, heard);
        device.Dispose();
    }

    [Fact]
    public void NoHandlerHearsAChangeAfterDispose()
    {
        var device = new WavesDeviceStub();
        WavesAPI api = device;
        int heard = 0;
        api.OnWavesSettingChanged += () => heard++;
        api.OnWavesSettingChanged += () => heard++;
        // Dispose drops the event provider, so SetEffectsOn reaches neither handler.
        device.Dispose();
        api.SetEffectsOn(true);
        Assert.Equal(0, heard);
    }
}
