// Stand-in for Master Audio (DarkTonic.MasterAudio): the game's files only import the namespace
// and call nothing in it, so it holds just the MasterAudio class name.
namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
    }
}
