/*
 * Produces the numbers for a key exchange, and the passkeys and byte masks used with a logger.
 * GenerateKeyToSendWithRandomSeed raises 17 to a seed modulo p through Dh2.
 * GeneratePrivateKeyWithKeyReceived raises a received value to a seed with the same modulus.
 * GetEncryptionSeedValue exposes a seed drawn once per instance. The XOR methods mask every byte
 * with the low 8 bits of a key, so applying the same key twice restores the input.
 */
using System.Numerics;
using System.Security.Cryptography;
using System.Text;
using LorraVex.Logs;

namespace LorraVex.Utilities
{
    public class KeyProvider
    {
        private readonly ILogger _logger;
        private readonly ushort encryptionSeedValue;
        private static readonly ushort p = 113;
        public KeyProvider(ILogger logger)
        {
            _logger = logger;
            // GetInt32 with an exclusive upper bound gives 0 to 65534, which is already
            // non-negative and within ushort range. The value stays fixed for the life of the
            // instance.
            encryptionSeedValue = (ushort)Math.Abs(RandomNumberGenerator.GetInt32(0xFFFF));
        }

        public uint GenerateKeyToSendWithRandomSeed(ushort randomSeed)
        {
            return Dh2(17, randomSeed, p);
        }

        /// <summary>
        /// keyFromLogger is reduced modulo p inside Dh2 before any multiplication, so any uint
        /// value is accepted.
        /// </summary>
        public uint GeneratePrivateKeyWithKeyReceived(uint keyFromLogger, ushort seedValue)
        {
            return Dh2(keyFromLogger, seedValue, p);
        }

        /// <summary>
        /// f(x) = g**x%p
        /// </summary>
        /// <param name="g"></param>
        /// <param name="a"></param>
        /// <param name="p"></param>
        /// <returns></returns>
        public static uint Dh2(uint g, ushort a, ushort p)
        {
            // Computes g to the power a modulo p by repeated multiplication, reducing after each
            // step; an exponent of 0 returns 0 rather than 1. For g 17, a 2 and p 113: temp is 17,
            // and value becomes 289 mod 113 = 63.
            if (a == 0)
            {
                return 0;
            }

            uint temp = g % p; //temp = g
            if (a == 1)
            {
                return temp;
            }

            uint value;
            ushort x = 0;
            for (value = temp, x = 2; x <= a; x++)
            {
                // Both factors are below p, which is at most 65535 for a ushort, so the product
                // stays under 2^32 and fits a uint. The loop runs a - 1 times, up to 65534
                // multiplications.
                value = (value * temp) % p;
            }
            return value;
        }

        /// <summary>
        /// Calculated the default password for the logger based on certain bits of the serial number: least significant
        /// </summary>
        /// <param name="loggerSerialNumber">Serial number of the logger</param>
        /// <param name="accountPassKey">The PassKey entered for an account (must be usually numeric)</param>
        /// <returns>System.Numerics.BigInteger value of the calculated passkey</returns>
        public static BigInteger GenerateLoggerPassKey(int loggerSerialNumber, String accountPassKey, ILogger? logger)
        {
            // Uses the low 16 bits of the serial number as a and of the numeric account passkey as
            // b; a passkey that does not parse as an Int32 counts as 0. With a 5 and b 3, the a >=
            // b branch gives 25 + 5 + 5 + 3 = 38. With a 2 and b 3, the other branch gives 2 + 9 =
            // 11.
            BigInteger passkey = new BigInteger();
            try
            {
                long a = loggerSerialNumber & 0xffff;
                Int32.TryParse(accountPassKey, out int accountKey);
                long b = accountKey & 0xffff;

                if (a >= b)
                {
                    passkey = (BigInteger)(a * a + a + a + b);
                    logger?.Information($"generateLoggerPasskey: Took \"a >= b\" path for serial number {loggerSerialNumber}");
                }
                else
                {
                    passkey = (BigInteger)(a + b * b);
                    logger?.Information($"generateLoggerPasskey: Took \"a < b\" path for serial number {loggerSerialNumber}");
                }
            }
            catch (Exception ex)
            {
                return passkey;
            }
            return passkey;
        }

        /// <summary>
        /// Encrypt the data bytes using the key
        /// </summary>
        /// <param name="data"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public byte[] EncryptData(byte[] data, int key)
        {
            // XORs each byte with the low 8 bits of key, one output byte per input byte. Only the
            // low byte of key matters, so keys 0x1FF and 0xFF give the same output.
            byte[] ret = new byte[data.Length];
            
            for (int i = 0; i < data.Length; i++)
            {
                ret[i] = (byte)((data[i] ^ key) & 0xFF);
            }
            return ret;
        }

        /// <summary>
        /// unencrypt the data using the key
        /// </summary>
        /// <param name="data"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public byte[] DecryptData(byte[] data, int key)
        {
            // Performs exactly the same XOR as EncryptData, which is its own inverse, so
            // DecryptData(EncryptData(d, k), k) returns d.
            byte[] ret = new byte[data.Length];
            for (int i = 0; i < data.Length; i++)
            {
                ret[i] = (byte)((data[i] ^ key) & 0xFF);
            }
            return ret;
        }

        /// <summary>
        /// Encrypt the passkey. XOR each passkey byte with XOR byte.
        /// </summary>
        /// <param name="passkey">passkey as string</param>
        /// <param name="key">XOR byte</param>
        /// <returns>byte array containing encrypted passkey</returns>
        /// 
        public byte[] EncryptPasskey(string passkey, uint key)
        {
            // Always produces exactly 10 bytes. UTF-8 bytes beyond the tenth are dropped, and
            // shorter passkeys are padded with bytes equal to the key's low byte, the XOR of zero.
            // A 4-character ASCII passkey gives 4 masked bytes followed by 6 pad bytes.
            byte[] passkeyBytes = Encoding.UTF8.GetBytes(passkey);
            byte[] encryptedPasskey = new byte[10];

            int loopIdx = 0;
            for (; loopIdx < passkeyBytes.Length && loopIdx < 10; loopIdx++)
            {
                encryptedPasskey[loopIdx] = (byte)((passkeyBytes[loopIdx] ^ key) & 0xFF);
            }

            if (loopIdx < 10)
            {
                for (int padIdx = loopIdx; padIdx < 10; padIdx++)
                {
                    encryptedPasskey[padIdx] = (byte)((0u ^ key) & 0xFF);
                }
            }

            return encryptedPasskey;
        }

        /// <summary>
        /// Encrypt Noght passkey. XOR each passkey byte with XOR byte.
        /// </summary>
        /// <param name="passkey">passkey as bytes</param>
        /// <param name="key">XOR byte</param>
        /// <returns>byte array containing encrypted passkey</returns>
        /// 
        public byte[] EncryptNghlPasskey(byte[] passkey, uint key)
        {
            // Uses the same per-byte mask as EncryptPasskey but keeps the input length, with no
            // truncation or padding.
            byte[] encryptedPasskey = new byte[passkey.Length];

            for (int loopIdx = 0; loopIdx < passkey.Length; loopIdx++)
            {
                encryptedPasskey[loopIdx] = (byte)((passkey[loopIdx] ^ key) & 0xFF);
            }

            return encryptedPasskey;
        }

        /// <summary>
        /// Returns the seed chosen in the constructor, the same value on every call.
        /// </summary>
        public ushort GetEncryptionSeedValue() { return this.encryptionSeedValue; }

    }
}
