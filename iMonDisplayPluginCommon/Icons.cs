using System;

namespace iMonDisplayPluginCommon
{
    // Each value is the display API's icon byte, one bit an icon from the most significant down,
    // so values may be combined and DisplayController casts them straight to that byte.

    [Flags]
    public enum MediaType : byte
    {
        Music = 0x80,
        Movie = 0x40,
        Photo = 0x20,
        CdDvd = 0x10,
        Tv = 0x08,
        Webcasting = 0x04,
        NewsWeather = 0x02
    };

    [Flags]
    public enum VideoCodec : byte
    {
        Mpg = 0x80,
        DivX = 0x40,
        XviD = 0x20,
        Wmv = 0x10,
        MpgAudio = 0x08,
        Ac3 = 0x04,
        Dts = 0x02,
        Wma = 0x01
    };

    [Flags]
    public enum AudioCodec : byte
    {
        Mp3 = 0x80,
        Ogg = 0x40,
        Wma = 0x20,
        Wav = 0x10
    };

    [Flags]
    public enum AspectRatio : byte
    {
        Src = 0x80,
        Fit = 0x40,
        Tv = 0x20,
        Hdtv = 0x10,
        Scr1 = 0x08,
        Scr2 = 0x04
    };

    [Flags]
    public enum EtcIcon : byte
    {
        Repeat = 0x80,
        Shuffle = 0x40,
        Alarm = 0x20,
        Rec = 0x10,
        Vol = 0x08,
        Time = 0x04
    };
}
