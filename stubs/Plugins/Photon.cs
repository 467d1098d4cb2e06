// Stand-in for the Photon networking plug-in: its Hashtable and the custom properties of a player.
namespace ExitGames.Client.Photon
{
	/// <summary>A dictionary whose indexer gives null for a missing key.</summary>
	public class Hashtable : System.Collections.Generic.Dictionary<object, object>
	{
		public new object this[object key]
		{
			get
			{
				object v;
				return TryGetValue(key, out v) ? v : null;
			}
			set { base[key] = value; }
		}
	}
}

public class PhotonPlayer
{
	public ExitGames.Client.Photon.Hashtable customProperties = new ExitGames.Client.Photon.Hashtable();
}
