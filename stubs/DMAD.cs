// Stand-in for the ad and cross-promotion service: it gives the addresses of this game's store page and of
// the studio's page. Nothing is paid for or unlocked here.
public class DMAD
{
	const string StorePage = "https://store.example.com/apps/this-game";
	const string StudioPage = "https://store.example.com/developers/examplestudio";

	public static DMAD Instance { get; } = new DMAD();

	public string ShowRateUs() { return StorePage; }
	public string ShowMoreFun() { return StudioPage; }
}
