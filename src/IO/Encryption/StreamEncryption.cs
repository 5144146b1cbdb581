/*
 * Encrypts or decrypts a whole stream with Rijndael, using a key and IV both taken from the
 * SHA-512 hash of a password. The key is hash bytes 0 to 31 and the IV is bytes 32 to 47. The
 * input is pushed through a CryptoStream that writes onto the output stream, so the result stays
 * in outputStream for the caller to rewind or copy.
 */
using System.IO;
using System.Security.Cryptography;
using Microsoft.VisualBasic;

namespace LORDETRA.IO.Encryption
{
    public class StreamEncryption
    {
        private enum CryptoAction
        {
            ActionEncrypt = 1,
            ActionDecrypt = 2
        }

        public StreamEncryption() : base()
        {
        }

        public static void EncryptStream(Stream inputStream, Stream outputStream, string password)
        {
            StreamEncryption crypt = new StreamEncryption();
            crypt.EncryptOrDecryptStream(inputStream, outputStream, crypt.CreateKey(password), crypt.CreateIV(password), CryptoAction.ActionEncrypt);
        }

        public static void DecryptStream(Stream inputStream, Stream outputStream, string password)
        {
            StreamEncryption crypt = new StreamEncryption();
            crypt.EncryptOrDecryptStream(inputStream, outputStream, crypt.CreateKey(password), crypt.CreateIV(password), CryptoAction.ActionDecrypt);
        }

        private byte[] CreateKey(string strPassword)
        {
            char[] password = strPassword.ToCharArray();
            int upperBound = password.GetUpperBound(0);
            byte[] bytesEmpty = new byte[unchecked(upperBound + 1)];

            int loopTo = password.GetUpperBound(0);
            for (int i = 0; i <= loopTo; i++)
            {
                // Each character becomes its ANSI code through Strings.Asc. The checked cast
                // throws OverflowException for any code above 255.
                bytesEmpty[i] = checked((byte)Strings.Asc(password[i]));
            }

            SHA512Managed sha = new SHA512Managed();
            byte[] hash = sha.ComputeHash(bytesEmpty);
            byte[] result = new byte[32];

            int i2 = 0;
            do
            {
                result[i2] = hash[i2];
                i2 = unchecked(i2 + 1);
            }
            while (i2 <= 31);

            return result;
        }

        private byte[] CreateIV(string strPassword)
        {
            char[] password = strPassword.ToCharArray();
            int upperBound = password.GetUpperBound(0);
            byte[] bytesEmpty = new byte[unchecked(upperBound + 1)];

            int loopTo = password.GetUpperBound(0);
            for (int i = 0; i <= loopTo; i++)
            {
                bytesEmpty[i] = checked((byte)Strings.Asc(password[i]));
            }

            SHA512Managed sha = new SHA512Managed();
            byte[] hash = sha.ComputeHash(bytesEmpty);
            byte[] result = new byte[16];
            // Starting at 32 keeps the IV clear of the key bytes. Its 16 bytes match Rijndael's
            // default 128-bit block.
            int i2 = 32;

            do
            {
                result[unchecked(i2 - 32)] = hash[i2];
                i2 = unchecked(i2 + 1);
            }
            while (i2 <= 47);

            return result;
        }

        private void EncryptOrDecryptStream(Stream fsInput, Stream fsOutput, byte[] bytKey, byte[] bytIV, CryptoAction Direction)
        {
            byte[] tempByte = new byte[4097];
            long progressByte = 0L;
            long streamLength = fsInput.Length;

            CryptoStream encryptedStream = null;
            RijndaelManaged RMCrypto = new RijndaelManaged();
            // With PKCS7, encryption always adds 1 to 16 bytes; a 10000-byte input, already a
            // multiple of 16, grows to 10016.
            RMCrypto.Padding = PaddingMode.PKCS7;

            switch (Direction)
            {
                case StreamEncryption.CryptoAction.ActionEncrypt:
                    // Both directions use Write mode, so transformed bytes land in fsOutput as the
                    // input is pushed through.
                    encryptedStream = new CryptoStream(fsOutput, RMCrypto.CreateEncryptor(bytKey, bytIV), CryptoStreamMode.Write);
                    break;

                case StreamEncryption.CryptoAction.ActionDecrypt:
                    encryptedStream = new CryptoStream(fsOutput, RMCrypto.CreateDecryptor(bytKey, bytIV), CryptoStreamMode.Write);
                    break;
            }

            // Reads from fsInput's current position in 4096-byte chunks until Length bytes are
            // counted. For example, 10000 bytes take reads of 4096, 4096 and 1808.
            while (progressByte < streamLength)
            {
                int byteRead = fsInput.Read(tempByte, 0, 4096);
                encryptedStream.Write(tempByte, 0, byteRead);
                progressByte = unchecked(progressByte + byteRead);
            }

            // FlushFinalBlock adds the padding block when encrypting and removes it when
            // decrypting. The CryptoStream is never disposed, which leaves fsOutput open for the
            // caller.
            encryptedStream.FlushFinalBlock();
            fsOutput.Flush();
        }
    }
}
