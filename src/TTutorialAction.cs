/*
 * Lists the kinds of step a tutorial can wait on, from plain clicks to game events such as
 * matches, mana collection and the shop opening or closing.
 */
using UnityEngine;

public enum TTutorialAction
{
    Click,
    ButtonClick,
    CardClick,
    BuyUpgrade,
    MapOpen,
    MapClick,
    DeckClick,
    WaitForMatchCard,
    WaitForTurnDeckCard,
    WaitForManaCollect,
    WaitForShopOpen,
    WaitForShopClose,
    WaitForChainLightningAttack,
    WaitForWildCardMatched,
    WaitForWildCardOpened,
    WildCardClick,
    WaitForCardUnlock,
    WaitForSpiderMatched,
    SpiderClick
}
