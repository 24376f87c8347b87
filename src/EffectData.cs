/*
 * Holds an effect built from atlas pieces: Parts lists the pieces keyed by Slot, each frame in
 * Frames places pieces at offsets, and Sequence is a short array read after the frames. The load
 * methods fetch a resource by path through one of several ResourceLoader calls and pass its reader
 * to a parser, and the byte-array methods wrap the bytes in a BinaryDataReader first. Each parser
 * reads parts, then frames, then the sequence, in that fixed order. The draw methods need a
 * finished parse, since they look up each placed piece in Parts by slot and pass it to UiDrawer at
 * the frame's offset.
 */
using System;
using UnityEngine;
public class EffectData
{
    public Texture2 Atlas;
    /// <summary>
    /// Each entry's Weight, Flags, Width and Height are passed unchanged to the drawer, and Slot is
    /// the key that frames refer to.
    /// </summary>
    public EffectPart[] Parts;
    /// <summary>
    /// In each frame, index k of GunIds, GunAmmoCounts and GunSlotIndices describes one placed
    /// piece: its x offset, its y offset and its slot.
    /// </summary>
    public GunDataArrays[] Frames;
    public short[] Sequence;
    public int Marker;
    /// <summary>
    /// Width and Height are set only by ParseLegacyEffectStream, from the bounds of frame 0.
    /// </summary>
    public int Width;
    public int Height;
    public void DrawEffectFrame(UiDrawer g, int frameIndex, int x, int y, int transform, int layer)
    {
        // frameIndex is not range-checked, so it must lie in 0 to Frames.Length - 1, or the lookup
        // below throws outside the try.
        if (Frames == null || Frames.Length == 0)
        {
            return;
        }
        GunDataArrays frame = Frames[frameIndex];
        for (int i = 0; i < frame.GunIds.Length; i++)
        {
            // A slot with no matching part gives null, so the property reads below throw inside
            // the try and that piece is skipped.
            EffectPart part = FindPartFromZero(frame.GunSlotIndices[i]);
            try
            {
                // transform 0 adds the x offset and transform 1 subtracts it, so with x = 100 and
                // an offset of 12 the piece lands at 112 or 88; any other value draws nothing.
                if (transform == 0)
                {
                    g.DrawSpriteScaledRotated(Atlas, part.Weight, part.Flags, part.Width, part.Height, 0, x + frame.GunIds[i], y + frame.GunAmmoCounts[i], 0, false);
                }
                if (transform == 1)
                {
                    g.DrawSpriteScaledRotated(Atlas, part.Weight, part.Flags, part.Width, part.Height, 2, x - frame.GunIds[i], y + frame.GunAmmoCounts[i], UiDrawer.FlagSnapBottom | UiDrawer.FlagFullWidth, false);
                }
            }
            catch (Exception)
            {
            }
        }
    }
    /// <summary>
    /// Linear search by Slot, not by array position; with duplicate slots the first match wins, and
    /// no match returns null.
    /// </summary>
    public EffectPart FindPartFromZero(sbyte slot)
    {
        for (int i = 0; i < Parts.Length; i++)
        {
            if (Parts[i].Slot == slot)
            {
                return Parts[i];
            }
        }
        return null;
    }
    public void LoadShortEffectFile(string path)
    {
        ResourceReader vBigDa = null;
        try
        {
            // If loading throws, the method returns and leaves every field as it was.
            vBigDa = ResourceLoader.TryLoadResource14(path);
        }
        catch (Exception)
        {
            return;
        }
        ParseLegacyEffectStream(vBigDa.Reader);
    }
    /// <summary>
    /// Same walk as DrawEffectFrame, except transform 0 passes true as the last argument and
    /// transform 1 goes through DispatchSpriteDraw with mode 5.
    /// </summary>
    public void DrawEffectFrameLooped(UiDrawer g, int frameIndex, int x, int y, int transform, int layer)
    {
        if (Frames == null || Frames.Length == 0)
        {
            return;
        }
        GunDataArrays frame = Frames[frameIndex];
        for (int i = 0; i < frame.GunIds.Length; i++)
        {
            EffectPart part = FindPartFromZeroIndex(frame.GunSlotIndices[i]);
            try
            {
                if (transform == 0)
                {
                    g.DrawSpriteScaledRotated(Atlas, part.Weight, part.Flags, part.Width, part.Height, 0, x + frame.GunIds[i], y + frame.GunAmmoCounts[i], 0, true);
                }
                if (transform == 1)
                {
                    g.DispatchSpriteDraw(Atlas, part.Weight, part.Flags, part.Width, part.Height, 5, x - frame.GunIds[i], y + frame.GunAmmoCounts[i], UiDrawer.FlagSnapBottom | UiDrawer.FlagFullWidth, false);
                }
            }
            catch (Exception)
            {
            }
        }
    }
    public EffectPart FindPartFromZeroIndex(sbyte slot)
    {
        for (int i = 0; i < Parts.Length; i++)
        {
            if (Parts[i].Slot == slot)
            {
                return Parts[i];
            }
        }
        return null;
    }
    public void ParseLegacyEffectStream(BinaryDataReader reader)
    {
        // num to num4 hold frame 0's min x, min y, max right and max bottom; starting them at 0
        // keeps the origin inside the box.
        int num = 0;
        int num2 = 0;
        int num3 = 0;
        int num4 = 0;
        try
        {
            // A negative count makes the array allocation throw, which the catch logs. These five
            // fields are read with PeekCdo, while ParseSmallEffectStream reads the last four with
            // ReadUnsignedByte.
            sbyte b = reader.PeekCdo();
            Parts = new EffectPart[b];
            for (int i = 0; i < b; i++)
            {
                Parts[i] = new EffectPart();
                Parts[i].Slot = reader.PeekCdo();
                Parts[i].Weight = reader.PeekCdo();
                Parts[i].Flags = reader.PeekCdo();
                Parts[i].Width = reader.PeekCdo();
                Parts[i].Height = reader.PeekCdo();
            }
            short num5 = reader.ReadShortTwo();
            Frames = new GunDataArrays[num5];
            for (int j = 0; j < num5; j++)
            {
                Frames[j] = new GunDataArrays();
                sbyte b2 = reader.PeekCdo();
                Frames[j].GunIds = new short[b2];
                Frames[j].GunAmmoCounts = new short[b2];
                Frames[j].GunSlotIndices = new sbyte[b2];
                for (int k = 0; k < b2; k++)
                {
                    Frames[j].GunIds[k] = reader.ReadShortTwo();
                    Frames[j].GunAmmoCounts[k] = reader.ReadShortTwo();
                    Frames[j].GunSlotIndices[k] = reader.PeekCdo();
                    if (j == 0)
                    {
                        if (num > Frames[j].GunIds[k])
                        {
                            num = Frames[j].GunIds[k];
                        }
                        if (num2 > Frames[j].GunAmmoCounts[k])
                        {
                            num2 = Frames[j].GunAmmoCounts[k];
                        }
                        // This indexes Parts directly by the slot value instead of searching by
                        // Slot, so it expects part i to carry slot i.
                        if (num3 < Frames[j].GunIds[k] + Parts[Frames[j].GunSlotIndices[k]].Width)
                        {
                            num3 = Frames[j].GunIds[k] + Parts[Frames[j].GunSlotIndices[k]].Width;
                        }
                        if (num4 < Frames[j].GunAmmoCounts[k] + Parts[Frames[j].GunSlotIndices[k]].Height)
                        {
                            num4 = Frames[j].GunAmmoCounts[k] + Parts[Frames[j].GunSlotIndices[k]].Height;
                        }
                        // These run for every piece of frame 0, so the last piece leaves the final
                        // box. For example, pieces at x -10 (width 20) and x 5 (width 30) give num
                        // -10 and num3 35, so Width is 45.
                        Width = num3 - num;
                        Height = num4 - num2;
                    }
                }
            }
            short num6 = reader.ReadShortTwo();
            Sequence = new short[num6];
            for (int l = 0; l < num6; l++)
            {
                Sequence[l] = reader.ReadShortTwo();
            }
        }
        catch (Exception ex)
        {
            // Arrays assigned before the failure stay, so a truncated stream can leave null
            // entries in Frames that make a later draw of that frame throw.
            LifecycleHooks.OnMigrate("LOI TAI readData cua EffectDAta" + ex.ToString());
        }
    }
    public void LoadSmallEffectFile(string path)
    {
        ResourceReader vBigDa = null;
        try
        {
            vBigDa = ResourceLoader.TryLoadResource16(path);
        }
        catch (Exception)
        {
            return;
        }
        ParseSmallEffectStream(vBigDa.Reader);
    }
    /// <summary>
    /// Uses the same layout as the legacy parser except for unsigned part fields, and it computes
    /// no bounds, so Width and Height keep earlier values.
    /// </summary>
    public void ParseSmallEffectStream(BinaryDataReader reader)
    {
        try
        {
            sbyte b = reader.PeekCdo();
            Parts = new EffectPart[b];
            for (int i = 0; i < b; i++)
            {
                Parts[i] = new EffectPart();
                Parts[i].Slot = reader.PeekCdo();
                Parts[i].Weight = reader.ReadUnsignedByte();
                Parts[i].Flags = reader.ReadUnsignedByte();
                Parts[i].Width = reader.ReadUnsignedByte();
                Parts[i].Height = reader.ReadUnsignedByte();
            }
            short num = reader.ReadShortTwo();
            Frames = new GunDataArrays[num];
            for (int j = 0; j < Frames.Length; j++)
            {
                Frames[j] = new GunDataArrays();
                sbyte b2 = reader.PeekCdo();
                Frames[j].GunIds = new short[b2];
                Frames[j].GunAmmoCounts = new short[b2];
                Frames[j].GunSlotIndices = new sbyte[b2];
                for (int k = 0; k < b2; k++)
                {
                    Frames[j].GunIds[k] = reader.ReadShortTwo();
                    Frames[j].GunAmmoCounts[k] = reader.ReadShortTwo();
                    Frames[j].GunSlotIndices[k] = reader.PeekCdo();
                }
            }
            Sequence = new short[reader.ReadShortTwo()];
            for (int l = 0; l < Sequence.Length; l++)
            {
                Sequence[l] = reader.ReadShortTwo();
            }
        }
        catch (Exception)
        {
            // Failures are logged without detail and leave the fields as partly filled as the
            // legacy parser does.
            GameHelper.LogDebugMessage("1");
        }
    }
    /// <summary>
    /// Same as ParseEffectBytesLegacy: the bytes are read in the legacy layout.
    /// </summary>
    public void ParseLegacyEffectBytes(sbyte[] data)
    {
        BinaryDataReader reader = new BinaryDataReader(data);
        ParseLegacyEffectStream(reader);
    }
    /// <summary>
    /// Uses the same loader as LoadSmallEffectFile but parses with the legacy layout.
    /// </summary>
    public void LoadLegacyEffectPath(string path)
    {
        ResourceReader vBigDa = null;
        try
        {
            vBigDa = ResourceLoader.TryLoadResource16(path);
        }
        catch (Exception)
        {
            return;
        }
        ParseLegacyEffectStream(vBigDa.Reader);
    }
    public void LoadFallbackEffectFile(string path)
    {
        ResourceReader vBigDa = null;
        try
        {
            vBigDa = ResourceLoader.TryLoadResource11(path);
        }
        catch (Exception)
        {
            return;
        }
        ParseLegacyEffectStream(vBigDa.Reader);
    }
    /// <summary>
    /// All arrays stay null until a load or parse assigns them, and both draw methods return early
    /// while Frames is null.
    /// </summary>
    public EffectData()
    {
    }
    public void ParseEffectBytesLegacy(sbyte[] data)
    {
        BinaryDataReader reader = new BinaryDataReader(data);
        ParseLegacyEffectStream(reader);
    }
}
