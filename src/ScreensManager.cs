/*
 * Keeps a stack of visited menu screens for game states to pop and peek when going back. The
 * constructor subscribes to five show-panel messages, and each handler pushes a Screen for its
 * GameState unless a screen with that state is already on the stack, so a state appears at most
 * once. RemoveScreenFromStack and GetLatestScreenFromStack use Stack<T> directly and throw
 * InvalidOperationException on an empty stack.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ScreensManager
{
    public MessageService m_messageService;
    private Stack<Screen> m_stackOfVisitedScreens = new Stack<Screen>();

    public ScreensManager()
    {
        // Subscribing happens at construction, so ScreensManager must be created after
        // MessageService is registered with ServiceLocator.
        SetUpMessageService();
    }

    public Stack<Screen> StackOfVisitedScreens
    {
        get { return m_stackOfVisitedScreens; }
    }

    #region CALLED BY GAMESTATES
    public Screen RemoveScreenFromStack()
    {
        return m_stackOfVisitedScreens.Pop();
    }

    public Screen GetLatestScreenFromStack()
    {
        return m_stackOfVisitedScreens.Peek();
    }

    public Screen GetPreviousScreenFromStack()
    {
        // At least two entries are needed so that a screen is left after removing the current one;
        // with one or none, nothing is popped and the current top or a default Screen is returned.
        if (m_stackOfVisitedScreens.Count > 1)
        {
            //Remove the current screen (the topmost one) and get the previous screen 
            m_stackOfVisitedScreens.Pop();
            return m_stackOfVisitedScreens.Peek();
        }

        Debug.LogError("Screen stack is null, you shouldn't have been able to go 'back' in this game state");
        return m_stackOfVisitedScreens.Count > 0 ? m_stackOfVisitedScreens.Peek() : default(Screen);
    }

    #endregion

    private void SetUpMessageService()
    {
        m_messageService = ServiceLocator.GetService<MessageService>();

        m_messageService.Subscribe("SHOW_SETTINGS_PANEL", new MessageHandler(SettngsHandler));
        m_messageService.Subscribe("SHOW_LEADERBOARD_DATA", new MessageHandler(LeaderboardHandler));
        m_messageService.Subscribe("SHOW_SHOP_PANEL", new MessageHandler(ShopHandler));
        m_messageService.Subscribe("SHOW_WORKORDERS", new MessageHandler(OrderBoardHandler));
        m_messageService.Subscribe("SHOW_VEHICLE_PANEL", new MessageHandler(VehicleHandler));
    }

    private void SettngsHandler(params object[] a_data)
    {
        AddScreenToStack(GameState.MENU_SETTINGS);
    }

    private void LeaderboardHandler(params object[] a_data)
    {
        AddScreenToStack(GameState.MENU_LEADERBOARD);
    }

    private void ShopHandler(params object[] a_data)
    {
        AddScreenToStack(GameState.MENU_SHOP);
    }

    private void OrderBoardHandler(params object[] a_data)
    {
        AddScreenToStack(GameState.MENU_WORKORDER_SELECT);
    }

    private void VehicleHandler(params object[] a_data)
    {
        AddScreenToStack(GameState.MENU_VEHICLE_UPGRADE);
    }

    private void AddScreenToStack(GameState a_gameState)
    {
        if (!ContainsExistingState(a_gameState))
        {
            m_stackOfVisitedScreens.Push(new Screen(a_gameState));
        }
    }

    private bool ContainsExistingState(GameState a_gameState)
    {
        // The first screen with this state is checked against the stack; when none matches,
        // FirstOrDefault yields a default Screen, which is checked instead.
        IEnumerable<Screen> matchingGameStates = m_stackOfVisitedScreens.Where(screen => screen.m_gameState == a_gameState);

        if (m_stackOfVisitedScreens.Contains(matchingGameStates.FirstOrDefault()))
        {
            return true;
        }

        return false;
    }

    public struct Screen
    {
        public delegate void GotoScreen();
        public GameState m_gameState;
        /// <summary>
        /// Set to null by the constructor and not assigned anywhere in this class.
        /// </summary>
        public Action OnGotoScreen;

        public Screen(GameState a_gameState)
        {
            m_gameState = a_gameState;
            OnGotoScreen = null;
        }
    }
}
