/*
 * Joins several single-image GIF files into one animated GIF by splicing their bytes. GifsToBuffer
 * walks GifFilePaths in order. PeelFirstGif keeps the first file's header and inserts the loop and
 * delay extensions after it. PeelNGif strips each later file's 13-byte header and puts a delay
 * extension in front, so all frames share the first file's screen descriptor. The terminator byte
 * saved from the first file is appended once at the end, and WriteGif writes the buffer to a
 * FileStream held in a field that Dispose closes.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SectionBoxAnimator.MyGifEncoder
{
    class GifConstructor : IDisposable
    {
        //GIFファイルを保存するファイルストリーム
        Stream stream;
        List<byte> GifBufferList = new List<byte>();

        /// <summary>
        /// Cleared after the first file, so only that file keeps its header and receives the loop
        /// extension.
        /// </summary>
        bool IsFirstImage = true;

        List<string> GifFilePaths;
        /// <summary>
        /// Last byte of the first file, held back so it can be written once after all frames.
        /// </summary>
        byte TerminatorBlock;

        int Delay;
        int Repeat;

        public GifConstructor(List<string> GifFilePaths, int Delay, int Repeat)
        {
            this.GifFilePaths = GifFilePaths;

            this.Delay = Delay;
            this.Repeat = Repeat;
        }

        public List<byte> PeelFirstGif(string GifPath)
        {
            //GIFのファイル名を渡してbyte配列に変換
            var binary = File.ReadAllBytes(GifPath);

            //GIFの内容がList<byte>に格納される
            List<byte> gifBytes = new List<byte>(binary);

            //終端ブロックを保持
            TerminatorBlock = gifBytes[gifBytes.Count - 1];

            //最後尾の終端ブロックを除去
            gifBytes.RemoveAt(binary.Length - 1);

            //次のコマへの秒数と、ループ回数を記録するバイト列(2つ目のGIFがアニメーション解釈されるブロック)を作成
            List<byte> GraphicsControlExtension = CreateBlockGraphicsControlExtension(Delay);
            List<byte> ApplicationExtension = CreateBlockApplicationExtension(Repeat);

            //GIFのヘッダー直後(13バイト目)に差し込む
            gifBytes.InsertRange(13, GraphicsControlExtension);

            //GIFのヘッダー直後(13バイト目)に差し込む
            gifBytes.InsertRange(13, ApplicationExtension);
            return gifBytes;
        }

        public List<byte> PeelNGif(string GifPath)
        {
            //GIFのファイル名を渡してbyte配列に変換
            var binary = File.ReadAllBytes(GifPath);

            //GIFの内容がList<byte>に格納される
            List<byte> gifBytes = new List<byte>(binary);

            //終端ブロックを除去
            gifBytes.RemoveAt(binary.Length - 1);

            // Drops this file's signature and screen descriptor so only its image data follows the
            // previous frame.
            gifBytes.RemoveRange(0, 13);

            //次のコマへの秒数を記録するバイト列を作成
            List<byte> GraphicsControlExtension = CreateBlockGraphicsControlExtension(Delay);

            gifBytes.InsertRange(0, GraphicsControlExtension);
            return gifBytes;
        }

        public void GifsToBuffer()
        {
            //GIFのパスを読む
            foreach (string path in GifFilePaths)
            {
                //一枚目のGIFを剥く
                if (IsFirstImage)
                {
                    //PeelFirstGif(GIF画像のファイル名)でGIFの内容が読み込める
                    List<byte> content = PeelFirstGif(path);

                    //剥いたGIF画像をバッファに入れる
                    GifBufferList.AddRange(content);

                    IsFirstImage = false;
                }
                //2枚目以降のGIFを剥く
                else
                {
                    List<byte> content = PeelNGif(path);

                    GifBufferList.AddRange(content);
                }
            }
            //全てのGIFを連結し終わった後、終端ブロックを結合
            GifBufferList.Add(TerminatorBlock);
        }
        //GraphicsControlExtensionバッファの作成
        //次のGIFまでの秒数を記録する
        private List<byte> CreateBlockGraphicsControlExtension(int Delay)
        {
            //GraphicsControlExtensionのバッファ
            byte[] block = new byte[8];

            //  0     1     2     3(Flags)    4 5(Delay Time) 6 7
            block[0] = 0x21;
            block[1] = 0xF9;
            block[2] = 0x04;
            block[3] = 0x09;
            // GIF stores the delay in hundredths of a second, little-endian. For example, Delay
            // 3000 becomes 300, written as 44 then 1.
            block[4] = (byte)(Delay / 10 % 256);
            block[5] = (byte)(Delay / 10 / 256);
            block[6] = 0xFF;
            block[7] = 0x00;

            //byteから成る配列をListに変換
            List<byte> buf = new List<byte>(block);

            return buf;
        }

        //ApplicatonExtensionバッファの作成
        //ループ回数を記録
        private List<byte> CreateBlockApplicationExtension(int Repeat)
        {
            //ApplicatonExtensionのバッファ
            byte[] block = new byte[19];

            block[0] = 0x21;
            block[1] = 0xFF;
            block[2] = 0x0B;
            block[3] = 0x4E;
            block[4] = 0x45;
            block[5] = 0x54;
            block[6] = 0x53;
            block[7] = 0x43;
            block[8] = 0x41;
            block[9] = 0x50;
            block[10] = 0x45;
            block[11] = 0x32;
            block[12] = 0x2E;
            block[13] = 0x30;
            block[14] = 0x03;
            block[15] = 0x01;
            // Repeat is written little-endian as low byte then high byte; for example, 300 gives
            // 44 and 1.
            block[16] = (byte)(Repeat % 256);
            block[17] = (byte)(Repeat / 256);
            block[18] = 0x00;

            //byteから成る配列をListに変換
            List<byte> buf = new List<byte>(block);

            //この文字列をヘッダーとボディの間に挿入することで、この画像が再生時にアニメーションGIFとして解釈される
            return buf;
        }

        public void WriteGif(string OutputPath)
        {
            //全てのGIFを連結させる
            GifsToBuffer();

            byte[] buf = GifBufferList.ToArray();

            //buf内の連結されたGIFを、OutputPathに書き込む。(文字列を保存するだけ)
            stream = new FileStream(OutputPath, FileMode.Create, FileAccess.Write, FileShare.Read);
            stream.Write(buf, 0, buf.Length);
        }

        public void Dispose()
        {
            stream?.Dispose();
        }
    }
}
