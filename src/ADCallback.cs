/// <summary>
/// What a rewarded video tells the game code that asked ADManager.showVideo for it; index is the one it gave.
/// </summary>
public interface ADCallback
{
    void onVideoComplete(int index);
    void onVideoFailed(int index);
    void onVideoClose(int index);
    void onVideoShow(int index);
}
