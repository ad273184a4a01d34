/*
 * Connects a scene component to the SmartBeat SDK. The static Init picks one component as the
 * shared instance, which starts the SDK and survives scene loads; every other component destroys
 * its game object. The static helpers do nothing until that shared instance exists. Extra data
 * sent by category keeps the last three values of each category and resends them under numbered
 * keys.
 */
using UnityEngine;

namespace SmartBeat
{
	public class SmartBeatBehaviour : MonoBehaviour
	{
		public enum ExtraDataType{
			connectGet,
			connectPost,
			loadAssetbundles,
			loadLevel,
			assetmanager,
			ExtraMessage,
			Max,
		}
		private const string APP_KEY = "YOUR_SMARTBEAT_APP_KEY";
		/// <summary>
		/// Holds one history per category, with Max used only to size the array. The slots stay
		/// null until InitInstance fills them.
		/// </summary>
		private ExtraDataHistory[] m_ExtraData = new ExtraDataHistory[(int)ExtraDataType.Max];
		
		private static SmartBeatBehaviour _SharedInstance = null;
		
		void Awake(){
		}
		
		private void init() {
			SmartBeat.init(APP_KEY, enabled());
			SmartBeat.enableLog();
			SmartBeat.enableDebugLog("LogTag");
			SmartBeat.enableLogRedirect("Unity");
		}
		
		private bool enabled() {
			bool ret = true;
			return ret;
		}
		
		void OnApplicationPause(bool pauseStatus){
			leaveBreadclumb("on app. pause : " + pauseStatus);
			SmartBeat.onPause(pauseStatus);
		}
		
		public static void Init(){
			SmartBeatBehaviour[] objects = FindObjectsOfType<SmartBeatBehaviour>();
			foreach(SmartBeatBehaviour obj in objects){
				obj.InitInstance();
			}
			// The breadcrumb is recorded only if a shared instance was set, because
			// leaveBreadclumb returns early otherwise.
			leaveBreadclumb("SmartBeatBehaviour initialized... => " + (objects.Length > 0 && _SharedInstance != null));
		}
		
		private void InitInstance(){
			// Any other component reached by Init destroys its own game object. The shared one
			// just returns when called again.
			if(_SharedInstance != null){
				if(_SharedInstance.GetInstanceID() != this.GetInstanceID()){
					Destroy(this.gameObject);
				}
				return;
			}
			
			init();
			
			for(int i=0; i < m_ExtraData.Length; i++){
				m_ExtraData[i] = new ExtraDataHistory();
			}
			
			DontDestroyOnLoad(this);
			_SharedInstance = this;
		}
		
		
		public static void EnableSmartBeat( bool enable ){
			if( enable ){
				SmartBeat.enable();
			} else {
				SmartBeat.disable();
			}
		}
		
		public static void leaveBreadclumb(string text) {
			if(_SharedInstance == null){
				return;
			}
				
			SmartBeat.leaveBreadcrumb("\n" + text);
		}
		
		public static void AddExtraData(string key, string value){
			if(_SharedInstance == null){
				return;
			}
			
			SmartBeat.addExtraData(key, value);
		}

		public static void AddExtraData(ExtraDataType key, string value){
			if(_SharedInstance == null){
				return;
			}
			
			_SharedInstance.addExtraDataHistory(key, value);
		}
		
		/// <summary>
		/// Newest-first list holding up to three entries. Reading an index outside Count gives a
		/// default ExtraData with a null key and value.
		/// </summary>
		class ExtraDataHistory{
			const int EXTRADATA_CAPACITY = 3;
			int _EntryNum = 0;
			ExtraData[] _extraData = new ExtraData[EXTRADATA_CAPACITY];
			public ExtraData this[int index]{
				get{
					return (index>=0 && index < _EntryNum)?_extraData[index] : new ExtraData();
				}
			}
			
			public int Count{
				get{
					return _EntryNum;
				}
			}
			
			public void PushData(ExtraData data){
				// Moves each entry up one slot so the new one can go at index 0. When the list is
				// full, Count is past the array's end, so the shift starts one slot lower and the
				// oldest entry is overwritten.
				ShiftRecursive(_EntryNum);
				_extraData[0] = data;
				
				if(_EntryNum < EXTRADATA_CAPACITY)
				{
					_EntryNum++;
				}
			}
			
			private void ShiftRecursive(int index){
				if(index < 1){
					return;
				}
				if(_extraData.Length<=index)
				{
					ShiftRecursive(index-1);
					return;
				}
				
				_extraData[index] = _extraData[index-1];
				ShiftRecursive(index-1);
			}
		}
		
		struct ExtraData{
			public string key;
			public string value;

			public ExtraData(string _key, string _value){
				key = _key;
				value = _value;
			}
		}
		void addExtraDataHistory(ExtraDataType key, string value) {
			ExtraDataHistory extraData = m_ExtraData[(int)key];
			extraData.PushData(new ExtraData(key.ToString(), value));
			
			// Resends the whole history. After the values A, B, C and D for loadLevel, it sends
			// loadLevel00=D, loadLevel01=C and loadLevel02=B.
			for(int i=0; i < extraData.Count; i++){
				ExtraData data = extraData[i];
				AddExtraData(data.key + i.ToString("00"), data.value);
			}
		}
	}
}
