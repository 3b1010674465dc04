/*
 * Hands out one shared AvaManager, which loads avatar textures by index: index 0 loads
 * "Textures/Avatars/ava_0", and a missing one gives null.
 */
using UnityEngine;

namespace Ravenhill.DataResources
{
    public static class Res
    {
        private static readonly AvaManager avaManager=new AvaManager();

        public static AvaManager GetAvaManager()
        {
            return avaManager;
        }
    }

    public class AvaManager
    {
        public const string AvatarPath="Textures/Avatars/ava_";

        public Texture GetTexture(int index)
        {
            return Resources.Load(AvatarPath+index) as Texture;
        }
    }
}
