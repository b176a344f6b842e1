/*
 * Holds static hexagon-map geometry constants, per-player dictionaries keyed by grid coordinates,
 * and two array-backed stacks. Each stack has a fixed capacity of maxX*maxY, read from MapTools
 * when it is built.
 */
using UnityEngine;

public class MapSetting {

  public static float hexagonLength = 0.3061f;
  /// <summary>
  /// sin 60° = √3/2 ≈ 0.866.
  /// </summary>
  public static float sine60 = 0.5f * Mathf.Sqrt(3);
  public static float sine30 = 0.5f;
  public static float tan30 = 0.57735026f;
  public static float maxCount = 7700;
  /// <summary>
  /// Area of an equilateral triangle with side hexagonLength, √3/4·s², which is one sixth of the
  /// hexagon.
  /// </summary>
  public static float areaOne = hexagonLength * hexagonLength * Mathf.Sqrt(3) / 4;

}

public class PlayerData {

  public int ID;
  public System.Collections.Generic.Dictionary<Vector2,Map> captureDic;
  public System.Collections.Generic.Dictionary<Vector2,Map> signDic;

}

public class Stack {

  public Map[] stack;
  public int i = 0;
  Map map;
  public Stack()
  {
    stack = new Map[MapTools.instance.maxX * MapTools.instance.maxY];
  }

  public void Push(Map map)
  {
    stack[i] = map;
    i++;
  }

  public Map Pop()
  {
    // An empty pop logs an error and returns MapTools' nullMap instead of throwing.
    if(i <= 0)
    {
      Debug.LogError("GG");
      return MapTools.instance.nullMap;
    }
    map = stack[i - 1];
    i--;
    return map;
  }

  public int Count()
  {
    return i;
  }

  public void Clear()
  {
    // Only the count is reset. Old entries stay in the array until later pushes overwrite them.
    i = 0;
  }
}

public class PointStack {

  public Point[] stack;
  public int i = 0;
  Point point;
  public PointStack()
  {
    stack = new Point[MapTools.instance.maxX * MapTools.instance.maxY];
  }

  public void Push(Point point)
  {
    stack[i] = point;
    i++;
  }

  public Point Pop()
  {
    if(i <= 0)
    {
      Debug.LogError("GG");
      // An empty pop logs an error and returns the point (-1,-1).
      return new Point(-1,-1);
    }
    point = stack[i - 1];
    i--;
    return point;
  }

  public int Count()
  {
    return i;
  }

  public void Clear()
  {
    i = 0;
  }
}

public struct  Point{
  public int x;
  public int y;

  public Point(int x,int y)
  {
    this.x = x;
    this.y = y;
  }
}
