/*
 * Contract for asking for audio focus, with the answer as a bool, and for giving it up again.
 */
namespace Musikplayer.Interfaces
{
    internal interface IFocusChangeService
    {
        bool RequestAudioFocus();
        void AbandonAudioFocus();
    }
}
