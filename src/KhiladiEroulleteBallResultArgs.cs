/*
 * Event arguments that carry a single int ball result to handlers.
 */
using System;

public class KhiladiEroulleteBallResultArgs : EventArgs
{
    public int ballresult;
}
