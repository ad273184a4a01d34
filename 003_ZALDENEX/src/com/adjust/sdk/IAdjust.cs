/*
 * Declares the Adjust calls an implementation provides: start with a config, event tracking,
 * pause/resume, enabled and offline state.
 */
using UnityEngine;

namespace com.adjust.sdk {
	public interface IAdjust {
		bool isEnabled();
		void onPause();
		void onResume();
		void setEnabled (bool enabled);
		void setOfflineMode (bool enabled);
		void start (AdjustConfig adjustConfig);
		void trackEvent (AdjustEvent adjustEvent);
	}
}
