// Stand-in for Heyzap's ad SDK: only the rewarded video's display listener, which it keeps.
namespace Heyzap {

	public class HZIncentivizedAd {

		public delegate void AdDisplayListener(string adState, string adTag);

		static AdDisplayListener displayListener;

		public static void SetDisplayListener(AdDisplayListener listener){
			displayListener = listener;
		}
	}
}
