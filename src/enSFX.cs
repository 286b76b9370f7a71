/// <summary>
/// Every effect SoundManager.PlaySFX switches on.
/// </summary>
public enum enSFX
{
    PrizeFullSize,
    Canfetty,
    Pinwheel,
    ButtonClk,
    BasketballHattrick,
    BasketballBounce,
    BasketballThrow,
    BasketballWallHit,
    Treasurechest,
    BallHitsWood,
    Stuffie,
    BasketballNet,
    BallBounce,
    Ballflick,
    BallHitsCan,
    CanExplosion,
    Bopbag,
    CanHitsFloor,
    Balloon1,
    Balloon2,
    DartThrow,
    CorrectGuess,
    WrongGuess,
    CupFlip,
    CupSlide,
    ClothWave,
    GoalMiss,
    Goal,
    WoodSmall,
    WoodMedium,
    WoodLarge,
    WoodXL,
    CoinReach,
    WinFX,
    NeutralFX,
    FailFX,
    Star
}

/// <summary>
/// The praise and retry lines SoundManager.PlayVoice switches on.
/// </summary>
public enum enVoice
{
    awesome,
    excellent,
    thatwassuper,
    waytogo,
    wow,
    youdidit,
    TryAgain
}
