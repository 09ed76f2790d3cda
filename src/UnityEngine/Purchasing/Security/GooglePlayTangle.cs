/*
 * Keeps its own byte array, integer sequence and key as private static fields, and hands them to
 * the same static helper as AppleTangle through an identical Data method, which returns null only
 * when IsPopulated is false.
 */
#pragma warning disable 0105
using UnityEngine.Purchasing.Security;
using System;
#pragma warning restore 0105

namespace UnityEngine.Purchasing.Security {
    public class GooglePlayTangle
    {
        private static byte[] data = System.Convert.FromBase64String("U32dThRYmv/Ce58TEoLRz2M9b4j7sxQpb8pPpFWy1ZwTjGYOos08vW3ivf69Z2tK0iIRe1RSFmF0ZqmCjqHuOdOCZileh+k3U/Y74SlFexoVTFbLw9t/dJxCbGo4VieYSLWcOd+YIpfufLzqzUYqEY5bo9+sVOxLPfDiTZXIsLTz4oRLmeWaBiyKDHKV1Ztt6AQIud0XdCet+wiC3gpg1q9TVyVb172RJjSQp6+PtUwnvHIn3w1nUX+DNtOg9EilddTuJejq/u5CYxg30WSjUCHkUNOMGgvqsxVrfdZk58TW6+DvzGCuYBHr5+fn4+blZOfp5tZk5+zkZOfn5nQpPtEHpXd7OKS+VtXcN64AE/HblSRCjf93SNyK2bgGRwRbS+Tl5+bn");
        private static int[] order = new int[] { 5,8,10,12,6,13,7,12,11,9,12,13,13,13,14 };
        private static int key = 230;

        public static readonly bool IsPopulated = true;

        public static byte[] Data() {
        	if (IsPopulated == false)
        		return null;
            // The helper receives the fields in the order data, order, key.
            return Obfuscator.DeObfuscate(data, order, key);
        }
    }
}
