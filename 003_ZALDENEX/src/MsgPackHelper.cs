/*
 * Decodes MessagePack bytes into boxed object arrays and fills IMsgPack objects from them. Unpack
 * does the decoding, and both Parse overloads call it before handing the top-level array to a
 * fresh instance's Parse: one picks the type at run time, the other at compile time. The array
 * helpers convert element arrays that are already unpacked into typed objects or primitives.
 */
using MsgPack;
using System;

/// <summary>
/// MessagePackhelper
/// </summary>
public class MsgPackHelper
{
    public static object[] Unpack(byte[] data)
    {
        BoxingPacker packer = new BoxingPacker();
        // The cast throws InvalidCastException when the top-level MessagePack value is not an
        // array.
        object[] objs = (object[])packer.Unpack(data);
        return objs;
    }

    public static IMsgPack Parse(byte[] data, Type t)
    {
        object[] objs = Unpack(data);

        IMsgPack msgObj = (IMsgPack)Activator.CreateInstance(t);
        msgObj.Parse(objs);

        return msgObj;
    }

    /// <summary>
    /// MessagePack
    /// </summary>
    public static T Parse<T>(byte[] data) where T : IMsgPack, new()
    {
        object[] objs = Unpack(data);

        T msgObj = new T();
        msgObj.Parse(objs);

        return msgObj;
    }

    /// <summary>
    /// MessagePackを配列で取得
    /// </summary>
    public static T[] ParseArrayList<T>(object[] objs) where T : IMsgPack, new()
    {
        T[] dataObjects = new T[objs.Length];
        for (int i = 0; i < objs.Length; ++i)
        {
            dataObjects[i] = new T();
            // An element that is not an array becomes null through `as` and is passed to Parse.
            dataObjects[i].Parse(objs[i] as object[]);
        }

        return dataObjects;
    }

    public static T[] ParseToPrimitiveArray<T>(System.Object[] objs) where T : struct, IComparable, IFormattable, IConvertible
    {
        T[] primitives = new T[objs.Length];
        for (int i = 0; i < primitives.Length; i++)
        {
            // For example, a boxed long 5 becomes int 5 when T is int, and a value out of T's
            // range throws OverflowException.
            primitives[i] = (T)Convert.ChangeType(objs[i], typeof(T));
        }
        return primitives;
    }
}
