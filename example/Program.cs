/*
 * A console example that drives an audio-effects device through its WavesAPI interface and prints
 * each result: version, opening the playback and capture endpoints, effect switches, equalizer
 * band gains, presets, and defaults files. A handler on OnWavesSettingChanged counts the change
 * notifications the device raises from subscription until the handler is removed. A preset named
 * by the third argument is appended to all three preset lists, then saved and deleted at the index
 * where it landed. The exit code is 2 for too few arguments, 1 when the playback endpoint does not
 * open, and 0 after a full run.
 */
using System;
using System.Globalization;
using MaxxAudioWrapperLib;

static class Program
{
    static int Main(string[] args)
    {
        if (args.Length < 4)
        {
            Console.Error.WriteLine("usage: Example.exe PLAYBACK CAPTURE PRESET DEFAULTS-FILE [BAND=GAIN ...]");
            // Too few arguments gets its own exit code, separate from the 1 returned when the
            // device fails to open.
            return 2;
        }
        // On Windows, with the device's COM server registered, `new WavesAPI()` takes the stand-in's place.
        var device = new WavesDeviceStub();
        // The device keeps its concrete type only so Dispose can be called; every device call goes
        // through the WavesAPI interface.
        WavesAPI api = device;
        uint major, minor, subminor, build;
        api.GetVersion(out major, out minor, out subminor, out build);
        Console.WriteLine($"version {major}.{minor}.{subminor}.{build}");
        bool ok;
        api.Open(args[0], args[1], out ok);
        Console.WriteLine($"open '{args[0]}', '{args[1]}': {ok}");
        if (!ok)
        {
            Console.WriteLine("the playback endpoint could not be opened");
            device.Dispose();
            return 1;
        }

        int changes = 0;
        // The lambda captures changes, so the total printed at the end counts every notification
        // that arrived while the handler was subscribed.
        IWavesEvents_OnWavesSettingChangedEventHandler handler = () => Console.WriteLine($"  setting changed ({++changes})");
        api.OnWavesSettingChanged += handler;

        api.SetEffectsOn(true);
        api.SetCaptureEffectsOn(true);
        PrintEffects(api);

        for (int i = 4; i < args.Length; i++)
        {
            // "3=2.5" splits into "3" and "2.5", and the invariant culture reads the dot as a
            // decimal point in any locale; an argument without '=' makes bandGain[1] throw
            // IndexOutOfRangeException.
            string[] bandGain = args[i].Split('=');
            api.SetEqualizerBandGain(int.Parse(bandGain[0]), double.Parse(bandGain[1], CultureInfo.InvariantCulture));
        }
        for (int band = 0; band < (int)eMisc.EQBandCount; band++)
        {
            int frequency;
            double gain;
            api.GetEqualizerBandFrequency(band, out frequency);
            api.GetEqualizerBandGain(band, out gain);
            Console.WriteLine($"band {band}: {frequency} Hz, gain {gain.ToString(CultureInfo.InvariantCulture)} dB");
        }

        string preset = args[2];
        api.AppendUserPreset(preset);
        api.AppendEqualizerUserPreset(preset);
        api.AppendCaptureUserPreset(preset);
        // Append adds at the end of a list, so the last readable index, which PrintPresets
        // returns, is the preset just appended.
        uint equalizerIndex = PrintPresets("equaliser", api.get_EqualizerPresetName, api.get_IsFactoryEqualizerPreset);
        uint captureIndex = PrintPresets("capture", api.get_CapturePresetName, api.get_IsFactoryCapturePreset);
        // The playback list has no names to read: a fresh device appends after its factory presets.
        uint playbackIndex = 0;
        // With the stub's four factory playback presets, indexes 0 to 3 are factory, so the loop
        // stops at 4, the appended preset.
        while (api.get_IsFactoryPreset(playbackIndex))
        {
            playbackIndex++;
        }
        Console.WriteLine($"playback preset {playbackIndex}: factory {api.get_IsFactoryPreset(playbackIndex)}");
        api.SaveUserPreset(playbackIndex);
        api.SaveEqualizerUserPreset(equalizerIndex);
        api.SaveCaptureUserPreset(captureIndex);
        Console.WriteLine($"saved '{preset}' at {playbackIndex}, {equalizerIndex}, {captureIndex}");
        // Deleting the just-saved presets returns each list to its factory entries.
        api.DeleteUserPreset(playbackIndex);
        api.DeleteEqualizerUserPreset(equalizerIndex);
        api.DeleteCaptureUserPreset(captureIndex);
        Console.WriteLine($"deleted '{preset}' at {playbackIndex}, {equalizerIndex}, {captureIndex}");

        // Both ref arguments start as the same path, and the capture call reuses file as the
        // render call left it.
        string file = args[3], devFile = args[3];
        // ok is false when a file does not exist; on success the stub turns playback effects off
        // and clears the band gains, which the next PrintEffects shows.
        api.SetRenderDefaults(ref file, ref devFile, out ok);
        Console.WriteLine($"render defaults from '{file}': {ok}");
        api.SetCaptureDefaults(ref file, out ok);
        Console.WriteLine($"capture defaults from '{file}': {ok}");
        PrintEffects(api);

        // Removing the handler before Close means later notifications are not counted.
        api.OnWavesSettingChanged -= handler;
        api.Close(out ok);
        Console.WriteLine($"close: {ok}");
        Console.WriteLine($"changes heard: {changes}");
        device.Dispose();
        return 0;
    }

    static void PrintEffects(WavesAPI api)
    {
        bool playback, capture;
        api.GetEffectsOn(out playback);
        api.GetCaptureEffectsOn(out capture);
        Console.WriteLine($"effects: playback {playback}, capture {capture}");
    }

    // Prints each preset until the index runs past the list; returns the last index, the newest preset's.
    static uint PrintPresets(string list, Func<uint, string> name, Func<uint, bool> isFactory)
    {
        // The loop ends only through the catch; the List indexer's ArgumentOutOfRangeException
        // derives from ArgumentException, so reading past the end stops it. With three capture
        // presets plus one appended, index 4 throws and 3 is returned. For an empty list, 0 - 1
        // wraps to 4294967295 in an unchecked context.
        for (uint index = 0; ; index++)
        {
            try
            {
                // The whole line is built before WriteLine, so an index that throws prints
                // nothing.
                Console.WriteLine($"{list} preset {index}: {name(index)}, factory {isFactory(index)}");
            }
            catch (ArgumentException)
            {
                return index - 1;
            }
        }
    }
}
