using System;
using System.Collections.Generic;

public static class PrefabLibrary
{
	public static void Add(List<PrefabConfig> configs) { throw new NotImplementedException(); }
	public static IngamePopup GetPopup(Type popupType, bool logIfMissing = true) { throw new NotImplementedException(); }
}
