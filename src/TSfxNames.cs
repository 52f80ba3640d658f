/*
 * Gathers the AudioSource references for the game's sound effects into one struct, so a single
 * field can hold them all. Because the struct is marked Serializable, Unity's inspector can show
 * it as a nested block and save each assigned source with the object that holds it. A reference
 * that is never assigned stays null.
 */
using UnityEngine;

[System.Serializable]
public struct TSfxNames
{
    public AudioSource sfx_button_click;
    public AudioSource sfx_button_over;

    public AudioSource sfx_startLevel;
    public AudioSource sfx_map_open;
    public AudioSource sfx_results_open;
    public AudioSource sfx_results_star;
    public AudioSource sfx_build_0;
    public AudioSource sfx_map_levelClick;
    public AudioSource sfx_bonusComplete;
    
    public AudioSource sfx_shopBuyCard;
    public AudioSource sfx_panel_open;
    public AudioSource sfx_message_open;
    public AudioSource sfx_skipedMove;
    public AudioSource sfx_comboStart;
    public AudioSource sfx_comboComplete;
    public AudioSource sfx_plank_destroy;
    public AudioSource sfx_coin_collect;
    public AudioSource sfx_mana_collect;
    public AudioSource sfx_spider_show;
    public AudioSource sfx_spider_kill;
    /// <summary>
    /// Unlike the other fields, this one is an array and can hold any number of sources under one
    /// name, so code reading it should check its length before indexing.
    /// </summary>
    public AudioSource[] sfx_bonusActivate;
    public AudioSource sfx_asteroidExplosion;
    public AudioSource sfx_lightningTarget_0;

    public AudioSource sfx_card_match;
    public AudioSource sfx_card_matchWild;
    public AudioSource sfx_card_undoMatch;

    public AudioSource sfx_card_fail;
    public AudioSource sfx_card_pickDeck;
    public AudioSource sfx_card_undokDeck;
    public AudioSource sfx_card_pickWild;
    public AudioSource sfx_card_undoWild;
    public AudioSource sfx_freezedCard_destroy;
    public AudioSource sfx_card_unlock;

    public AudioSource sfx_armor_suiteExp;
    public AudioSource sfx_armor_explosion;

    public AudioSource sfx_card_pickKey;
    public AudioSource sfx_card_pickTorch;
    public AudioSource sfx_card_pickFire;
    public AudioSource sfx_card_moveBurnedTorch;
}
