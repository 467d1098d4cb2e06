using UnityEngine;


/// <summary>
/// Online/Offline info for friend. Intended for use as result only. Don't change.
/// </summary>
/// <remarks>
/// Though the OnFindFriends() will always return a FriendInfo for each friend, the IsOnline or Room value may
/// stay the same. That means a friend went from offline to online or back quickly.
/// </remarks>
public class FriendInfo
{
    public string Name { get; protected internal set; }

    public bool IsOnline { get; protected internal set; }

    public string Room { get; protected internal set; }

    public bool IsInRoom
    {
        get
        {
            // A null or empty Room counts as not in a room, even when the friend is online.
            return this.IsOnline && !string.IsNullOrEmpty(this.Room);
        }
    }

    public override string ToString()
    {
        // Prints "offline", "playing" when in a room, otherwise "on master".
        return string.Format("{0}\t is: {1}", this.Name, !this.IsOnline?"offline":(this.IsInRoom)?"playing":"on master");
    }
}
