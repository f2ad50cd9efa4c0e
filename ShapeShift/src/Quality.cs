using System;

/// <summary>
/// Values rise with quality, so ranks compare numerically; the gaps are uneven, so don't treat them
/// as steps.
/// </summary>
[Serializable]
public enum Quality
{
    /// 
    /// This is 100.
    /// 
    Lowest = 100,
    
    /// 
    /// This is 190.
    /// 
    Poor = 190,
    
    /// 
    /// This is 200.
    /// 
    Low = 200,
    
    /// 
    /// This is 210.
    /// 
    Medium = 210,
    
    /// 
    /// This is 300.
    /// 
    High = 300,
    
    /// 
    /// This is 500.
    /// 
    Highest = 500,
}
