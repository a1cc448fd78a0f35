/*
 * Packs an offer can belong to; pack= picks one by exact member name or by number, through
 * CommandLine.ParseEnum.
 */
namespace Monetization.Payments
{
    public enum PackType
    {
        SpeedBooster,
        Superspeed,
        Mega,
        Subtitles,
        Web,
        Supersale,
        ExitOffer,
        All,
        AllAudioVideo,
        AllAudioVideoOffline,
        AllAudioVideoOfflineWithoutBranding,
        AllAudioVideoOfflineWithoutBrandingAndWithoutQueue,
        AllExceptAudio,
        AllExceptAudioOffline,
        AllSuperSale,
        AudioOnly
    }
}
