// Stand-in for Unity (UnityEngine): services that are not rebuilt (Android bridge, Purchasing, Advertisements, Assertions).
using System;

namespace UnityEngine {
	public class AndroidJavaObject {
		public T GetStatic<T>(string field) => (T)(object)new AndroidJavaObject();
		public void Call(string method, params object[] args) { }
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) { }
	}
}

namespace UnityEngine.Purchasing {
	public class ProductDefinition {
		public string id;
	}

	public class Product {
		public Product(string id) => definition = new ProductDefinition { id = id };
		public ProductDefinition definition { get; }
	}
}

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		/// <summary>
		/// Reports Finished at once with no ad shown, unlike the real service.
		/// </summary>
		public static void Show(string placementId, ShowOptions options) => options.resultCallback?.Invoke(ShowResult.Finished);
	}
}

namespace UnityEngine.Assertions {
	public static class Assert { }
}
