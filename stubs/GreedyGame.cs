// Stand-in for the GreedyGame native-ad SDK: a registered unit is called back at once with its
// default texture, not branded; a refresh calls each registered unit back with a campaign texture
// (a blank one here), branded. Only the members that src/ calls.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GreedyGame.Runtime
{
    public class GreedyGameAgent
    {
        public static GreedyGameAgent Instance { get; } = new GreedyGameAgent();

        readonly List<(GameObject owner, string unitId, Texture2D defaultTexture, Action<string, Texture2D, bool> callback)> units = new List<(GameObject, string, Texture2D, Action<string, Texture2D, bool>)>();

        public void registerGameObject(GameObject owner, Texture2D defaultTexture, string unitId, Action<string, Texture2D, bool> callback)
        {
            units.Add((owner, unitId, defaultTexture, callback));
            callback(unitId, defaultTexture, false);
        }

        public void unregisterGameObject(GameObject owner)
        {
            units.RemoveAll(u => ReferenceEquals(u.owner, owner));
        }

        public void startEventRefresh()
        {
            foreach (var u in units.ToArray())
            {
                Texture2D campaign = new Texture2D(u.defaultTexture.width, u.defaultTexture.height) { name = "campaign " + u.unitId };
                u.callback(u.unitId, campaign, true);
            }
        }

        public void showEngagementWindow(string unitId)
        {
            Console.WriteLine("GreedyGame engagement window of " + unitId + " opened");
        }
    }
}
