/*
 * Keeps a fixed byte array, an integer sequence and an integer key as private static fields, and
 * exposes them only through Data. Data passes all three to a static helper and returns that
 * helper's result unchanged. Data returns null instead when IsPopulated is false.
 */
#pragma warning disable 0105
using UnityEngine.Purchasing.Security;
using System;
#pragma warning restore 0105

namespace UnityEngine.Purchasing.Security {
    public class AppleTangle
    {
        /// <summary>
        /// Convert.FromBase64String throws FormatException on invalid text, and because this is a
        /// static field initializer, that failure would surface as a TypeInitializationException
        /// the first time the class is used.
        /// </summary>
        private static byte[] data = System.Convert.FromBase64String("YC8mYDQoJWA0KCUuYCEwMCwpIyHCQUBGSWrGCMa3IyRFQXDBsnBqRi4kYCMvLiQpNCkvLjNgLyZgNTMlPwHo2LmRiibcZCtRkOP7pFtqg18nz0j0YLeL7GxgLzD2f0FwzPcDj0VAQ8JBT0BwwkFKQsJBQUCk0elJMiEjNCkjJWAzNCE0JS0lLjQzbnDLWcmeuQsstUfrYnBCqFh+uBBJk88zwSCGWxtJb9LyuAQIsCB43lW1gCNzN7d6R2wWq5pPYU6a+jNZD/U0KC8yKTQ5cVZwVEZDFURDU00BMEZDFV1ORFZEVGuQKQfUNkm+tCvNYAMBcMJBYnBNRklqxgjGt01BQUE6cMJBNnBORkMVXU9BQb9ERENCQevjMdIHExWB728B87i7ozCNpuMMZKKrkfcwn08FoWeKsS04raf1V1fV3jpM5AfLG5RWd3OLhE8NjlQpkU1GSWrGCMa3TUFBRUVAQ8JBQUAcc3YacCJxS3BJRkMVREZTQhUTcVNWcFRGQxVEQ1NNATAwLCVgEi8vNF/Fw8Vb2X0Hd7Lp2wDObJTx0FKYSB5wwkFRRkMVXWBEwkFIcMJBRHAwLCVgEi8vNGADAXBeV01wdnB0cjAsJWADJTI0KSYpIyE0KS8uYAE1BT5fDCsQ1gHJhDQiS1DDAcdzysGZdj+BxxWZ59n5cgK7mJUx3j7hEmxgIyUyNCkmKSMhNCVgMC8sKSM5RnBPRkMVXVNBQb9ERXBDQUG/cF3AVGuQKQfUNkm+tCvNbgDmtwcNPyR1Y1ULVRld89S3ttzejxD6gRgQbgDmtwcNP0gecF9GQxVdY0RYcFYpJikjITQpLy5gATU0KC8yKTQ5cXbZDG04963M25yzN9uyNpI3cA+BcFFGQxVESlNKATAwLCVgCS4jbnESJSwpIS4jJWAvLmA0KCkzYCMlMnDCRPtwwkPj4ENCQUJCQUJwTUZJGedFSTxXABZRXjST98tjewfjlS80KSYpIyE0JWAiOWAhLjlgMCEyNG9wwYNGSGtGQUVFR0JCcMH2WsHz9XrttE9OQNJL8WFWbjSVfE2bIlYsJWAJLiNucWZwZEZDFURLU10BMOicPmJ1imWVmU+WK5TiZGNRt+HsdXJxdHBzdhpXTXN1cHJweXJxdHBmcGRGQxVES1NdATAwLCVgAyUyNGrGCMa3TUFBRUVAcCJxS3BJRkMVNzduITAwLCVuIy8tbyEwMCwlIyE5YCEzMzUtJTNgISMjJTA0IS4jJU/dfbNrCWhaiL6O9flOmR5clot9fWYnYMpzKrdNwo+eq+NvuRMqGyRHrD15w8sTYJN4hPH/2g9KK79rvP60M9uukiRPizkPdJjifrk4vyuI91v90wJkUmqHT132DdweI4gLwFeJWTK1HU6VPx/bsmVD+hXPDR1NsSIsJWAzNCEuJCEyJGA0JTItM2AhX9GbXgcQq0WtHjnEbat24hcMFaxERlNCFRNxU3BRRkMVREpTSgEwMAmYNt9zVCXhN9SJbUJDQUBB48JBYCEuJGAjJTI0KSYpIyE0KS8uYDBIa0ZBRUVHQkFWXig0NDAzem9vN/FwGKwaRHLMKPPPXZ4lM78nHiX8EOrKlZqkvJBJR3fwNTVh");
        /// <summary>
        /// This array is passed unchanged, together with key, as the second and third arguments of
        /// the helper call in Data.
        /// </summary>
        private static int[] order = new int[] { 41,34,43,17,21,14,46,16,55,57,14,30,13,28,24,53,18,47,55,28,49,33,46,33,25,58,44,29,32,49,31,31,48,57,38,41,52,39,39,57,47,54,55,58,57,52,47,47,56,51,50,59,56,55,55,58,59,59,58,59,60 };
        private static int key = 64;

        /// <summary>
        /// Because this is static readonly and initialized to true, Data always reaches the helper
        /// call unless this initializer is edited.
        /// </summary>
        public static readonly bool IsPopulated = true;

        public static byte[] Data() {
        	if (IsPopulated == false)
        		return null;
            return Obfuscator.DeObfuscate(data, order, key);
        }
    }
}
