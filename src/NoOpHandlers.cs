/*
 * Groups eighteen instance methods, NoOpStep01 through NoOpStep18, each with an empty body, so
 * every call returns at once with no effect. It also holds a static IsMuted flag that no method
 * here reads or writes.
 */
using UnityEngine;

public class NoOpHandlers
{
    public static bool IsMuted;

    public void NoOpStep01()
    {
    }

    public void NoOpStep02()
    {
    }

    public void NoOpStep03()
    {
    }

    public void NoOpStep04()
    {
    }

    public void NoOpStep05()
    {
    }

    public void NoOpStep06()
    {
    }

    public void NoOpStep07()
    {
    }

    public void NoOpStep08()
    {
    }

    public void NoOpStep09()
    {
    }

    public void NoOpStep10()
    {
    }

    public void NoOpStep11()
    {
    }

    public void NoOpStep12()
    {
    }

    public void NoOpStep13()
    {
    }

    public void NoOpStep14()
    {
    }

    public void NoOpStep15()
    {
    }

    public void NoOpStep16()
    {
    }

    public void NoOpStep17()
    {
    }

    public void NoOpStep18()
    {
    }
}
