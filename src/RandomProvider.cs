/*
 * Wraps a single System.Random instance behind many public methods that draw integers from it. The
 * methods come in three shapes: the Below methods pass one exclusive upper bound to Next, the
 * Between methods pass an inclusive lower and exclusive upper bound, and the Any methods call Next
 * with no arguments. Methods of the same shape have identical bodies. Every method reads the same
 * RandomSource field, so each call advances one shared sequence, and the order of calls across all
 * methods decides which value each caller gets.
 */
using System;

/// <summary>
/// RandomSource is a public mutable field, so callers can swap in their own Random, for example one
/// built with a fixed seed to replay a sequence. Once it is swapped, every method below draws from
/// the new instance. If it is set to null, every method throws NullReferenceException. A Random
/// instance does not support concurrent calls, so sharing one provider across threads needs outside
/// locking.
/// </summary>
public class RandomProvider{public Random RandomSource;  public int RandomBelow1 (int maxValue){return RandomSource.Next(maxValue);}

/// <summary>
/// Returns a value from minValue up to but not including maxValue. For example (1, 7) yields 1
/// through 6, which fits a die roll. If minValue is greater than maxValue, Next throws
/// ArgumentOutOfRangeException.
/// </summary>
public int RandomBetween1 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

/// <summary>
/// Returns a value from 0 up to maxValue minus 1. For example, 10 yields 0 through 9. A maxValue of
/// 0 returns 0, and a negative maxValue makes Next throw ArgumentOutOfRangeException.
/// </summary>
public int RandomBelow2 (int maxValue){return RandomSource.Next(maxValue);}

public int RandomBelow3 (int maxValue){return RandomSource.Next(maxValue);}

public int RandomBetween2 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

public int RandomBetween3 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

public int RandomBelow4 (int maxValue){return RandomSource.Next(maxValue);}

public int RandomBetween4 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

/// <summary>
/// Returns a non-negative value below int.MaxValue, so it can return 0 but never int.MaxValue
/// itself.
/// </summary>
public int RandomAny1 (){return RandomSource.Next();}

public int RandomBelow5 (int maxValue){return RandomSource.Next(maxValue);}

public int RandomBelow6 (int maxValue){return RandomSource.Next(maxValue);}

public int RandomBetween5 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

public int RandomAny2 (){return RandomSource.Next();}

public int RandomBelow7 (int maxValue){return RandomSource.Next(maxValue);}

public int RandomBelow8 (int maxValue){return RandomSource.Next(maxValue);}

public int RandomAny3 (){return RandomSource.Next();}

public int RandomBelow9 (int maxValue){return RandomSource.Next(maxValue);}

/// <summary>
/// Creates the Random with no seed, so the sequence is not reproducible between runs. To get a
/// repeatable sequence, assign a seeded Random to RandomSource after construction.
/// </summary>
public RandomProvider (){RandomSource=new Random();}

public int RandomAny4 (){return RandomSource.Next();}

public int RandomBelow10 (int maxValue){return RandomSource.Next(maxValue);}

public int RandomAny5 (){return RandomSource.Next();}

public int RandomBelow11 (int maxValue){return RandomSource.Next(maxValue);}

public int RandomBelow12 (int maxValue){return RandomSource.Next(maxValue);}

public int RandomAny6 (){return RandomSource.Next();}

public int RandomBelow13 (int maxValue){return RandomSource.Next(maxValue);}

/// <summary>
/// Negative bounds are allowed as long as minValue does not exceed maxValue. For example (-3, 3)
/// yields -3 through 2, six possible values.
/// </summary>
public int RandomBetween6 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

public int RandomBetween7 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

public int RandomAny7 (){return RandomSource.Next();}

public int RandomBelow14 (int maxValue){return RandomSource.Next(maxValue);}

public int RandomAny8 (){return RandomSource.Next();}

public int RandomBetween8 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

public int RandomAny9 (){return RandomSource.Next();}

public int RandomBelow15 (int maxValue){return RandomSource.Next(maxValue);}

public int RandomAny10 (){return RandomSource.Next();}

public int RandomAny11 (){return RandomSource.Next();}

public int RandomAny12 (){return RandomSource.Next();}

public int RandomAny13 (){return RandomSource.Next();}

public int RandomBetween9 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

public int RandomBetween10 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

public int RandomBetween11 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

/// <summary>
/// The upper bound is exclusive, so maxValue 1 always returns 0, and there is no argument that can
/// return int.MaxValue.
/// </summary>
public int RandomBelow16 (int maxValue){return RandomSource.Next(maxValue);}

public int RandomBelow17 (int maxValue){return RandomSource.Next(maxValue);}

public int RandomBetween12 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

public int RandomBelow18 (int maxValue){return RandomSource.Next(maxValue);}

public int RandomBetween13 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

public int RandomAny14 (){return RandomSource.Next();}

public int RandomBetween14 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

public int RandomBetween15 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

/// <summary>
/// When minValue equals maxValue the range holds no values, yet Next returns minValue instead of
/// throwing. For example (5, 5) returns 5.
/// </summary>
public int RandomBetween16 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

public int RandomBelow19 (int maxValue){return RandomSource.Next(maxValue);}

public int RandomBelow20 (int maxValue){return RandomSource.Next(maxValue);}

public int RandomBetween17 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

public int RandomAny15 (){return RandomSource.Next();}

public int RandomBelow21 (int maxValue){return RandomSource.Next(maxValue);}

public int RandomBetween18 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

public int RandomAny16 (){return RandomSource.Next();}

public int RandomBetween19 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

public int RandomAny17 (){return RandomSource.Next();}

public int RandomBelow22 (int maxValue){return RandomSource.Next(maxValue);}

public int RandomBetween20 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

public int RandomBetween21 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

public int RandomBetween22 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

public int RandomBelow23 (int maxValue){return RandomSource.Next(maxValue);}

public int RandomBetween23 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

public int RandomAny18 (){return RandomSource.Next();}

public int RandomBetween24 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

public int RandomBetween25 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

public int RandomAny19 (){return RandomSource.Next();}

public int RandomBetween26 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

public int RandomBetween27 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

public int RandomBetween28 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

public int RandomBetween29 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

/// <summary>
/// The two bounds may span the whole int range. For example (int.MinValue, int.MaxValue) can return
/// any int except int.MaxValue, and the width of that range does not overflow inside Next.
/// </summary>
public int RandomBetween30 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

public int RandomBelow24 (int maxValue){return RandomSource.Next(maxValue);}

public int RandomBetween31 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

public int RandomBetween32 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

public int RandomBetween33 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

public int RandomBelow25 (int maxValue){return RandomSource.Next(maxValue);}

public int RandomAny20 (){return RandomSource.Next();}

public int RandomBelow26 (int maxValue){return RandomSource.Next(maxValue);}

public int RandomBelow27 (int maxValue){return RandomSource.Next(maxValue);}

public int RandomBelow28 (int maxValue){return RandomSource.Next(maxValue);}

public int RandomBelow29 (int maxValue){return RandomSource.Next(maxValue);}

public int RandomAny21 (){return RandomSource.Next();}

public int RandomAny22 (){return RandomSource.Next();}

public int RandomAny23 (){return RandomSource.Next();}

public int RandomBetween34 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

public int RandomBetween35 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

/// <summary>
/// Passing int.MaxValue as maxValue gives the same range as the no-argument methods, from 0 to
/// int.MaxValue minus 1.
/// </summary>
public int RandomBelow30 (int maxValue){return RandomSource.Next(maxValue);}

public int RandomBelow31 (int maxValue){return RandomSource.Next(maxValue);}

public int RandomBelow32 (int maxValue){return RandomSource.Next(maxValue);}

public int RandomBelow33 (int maxValue){return RandomSource.Next(maxValue);}

public int RandomBelow34 (int maxValue){return RandomSource.Next(maxValue);}

public int RandomAny24 (){return RandomSource.Next();}

public int RandomBelow35 (int maxValue){return RandomSource.Next(maxValue);}

public int RandomBelow36 (int maxValue){return RandomSource.Next(maxValue);}

public int RandomBetween36 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

public int RandomBelow37 (int maxValue){return RandomSource.Next(maxValue);}

public int RandomBetween37 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

public int RandomBelow38 (int maxValue){return RandomSource.Next(maxValue);}

/// <summary>
/// Takes no bounds, so it cannot throw for bad arguments. It can still throw if RandomSource has
/// been set to null.
/// </summary>
public int RandomAny25 (){return RandomSource.Next();}

public int RandomBetween38 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

public int RandomAny26 (){return RandomSource.Next();}

public int RandomBetween39 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

public int RandomAny27 (){return RandomSource.Next();}

public int RandomBelow39 (int maxValue){return RandomSource.Next(maxValue);}

public int RandomBelow40 (int maxValue){return RandomSource.Next(maxValue);}

public int RandomBelow41 (int maxValue){return RandomSource.Next(maxValue);}

public int RandomBetween40 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

public int RandomBelow42 (int maxValue){return RandomSource.Next(maxValue);}

public int RandomBetween41 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

public int RandomBetween42 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

public int RandomAny28 (){return RandomSource.Next();}

public int RandomBetween43 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

public int RandomBetween44 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

public int RandomBetween45 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

public int RandomBetween46 (int minValue,int maxValue){return RandomSource.Next(minValue,maxValue);}

/// <summary>
/// Like the other no-argument methods, this draws the next value from the shared RandomSource, so a
/// call here changes what any later call on this provider returns.
/// </summary>
public int RandomAny29 (){return RandomSource.Next();}
}
