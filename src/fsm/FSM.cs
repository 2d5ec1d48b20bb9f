using System;
using System.Collections.Generic;
using UnityEngine;
using com.selredor.salvation.scene.gamescene;

namespace com.selredor.salvation.fsm
{
    /// <summary>
    /// Finite-state machine that can have several states active at once; each frame Act runs every
    /// active state.
    /// </summary>
    public class FSM
    {
        private Dictionary<String, IState> mStateDict; // 储存FSM包含所有状态的字典
        /// <summary>
        /// The states active now, kept by name; they are a subset of mStateDict.
        /// </summary>
        private Dictionary<String, IState> _CurrentStates; // 储存FSM当前状态的字典
        private WaterdropMan _WaterdropMan; // FSM方法脚本

        /// <summary>
        /// While this state is active, ClearCurrentStates leaves the active states unchanged.
        /// </summary>
        public IState FinalState; // 最终权威状态

        /// <summary>
        /// constructor
        /// </summary>
        public FSM(WaterdropMan waterdropMan)
        {
            mStateDict = new Dictionary<String, IState>();
            _CurrentStates = new Dictionary<string, IState>();
            _WaterdropMan = waterdropMan;
        }

        /// <summary>
        /// add a state to FSM
        /// </summary>
        /// <param name="name">state's name</param>
        /// <param name="state"> an instance of a state(inherit from State.cs)</param>
        public void AddState(String name, IState state)
        {
            // Adding a name that is already registered is ignored, so the first instance is kept.
            if (!mStateDict.ContainsKey(name))
                mStateDict.Add(name, state);
        }

        /// <summary>
        /// delete a state from FSM
        /// </summary>
        /// <param name="name">state's name</param>
        public void DeleteState(String name)
        {
            if (!mStateDict.ContainsKey(name))
            {
                Debug.LogError("FSM ERROR:FSM do not have the state \"" + name + "\",FSM delete state fail.");
                return;
            }
            // An active state cannot be removed; remove it from the active states first.
            if (_CurrentStates.ContainsKey(name))
            {
                Debug.LogError("FSM ERROR:Can not delete current state,FSM delete state fail.");
                return;
            }
            mStateDict.Remove(name);
            _CurrentStates.Remove(name);
        }

        /// <summary>
        /// initialize FSM at default state
        /// </summary>
        /// <param name="defaultStateName">default state's name</param>
        public void Init(String defaultStateName)
        {
            if (!mStateDict.ContainsKey(defaultStateName))
            {
                Debug.LogError("FSM ERROR:FSM do not have the defaultState \"" + defaultStateName + "\",FSM initialize fail.");
                return;
            }
            // Adds the default state without calling Enter, and throws if Init runs twice with the
            // same name.
            _CurrentStates.Add(defaultStateName, mStateDict[defaultStateName]);
        }

        /// <summary>
        /// change a state to another state
        /// </summary>
        /// <param name="targetStateName">target state's name</param>
        public void ChangeState(String targetStateName)
        {
            // An unknown name changes nothing; otherwise the active states are cleared (unless the
            // final state is active) and the target is put in and entered.
            if (!mStateDict.ContainsKey(targetStateName))
            {
                Debug.Log("FSM ERROR:FSM do not have the target state \"" + targetStateName + "\",FSM change fail.");
                return;
            }
            ClearCurrentStates();
            PutState(targetStateName);
        }

        /// <summary>
        /// Put a new state to FSM current states list, and this state enters.
        /// </summary>
        /// <param name="stateName">state's name</param>
        public void PutState(String stateName)
        {
            // The name must be registered, or the indexer throws. Enter runs only when the state
            // was not already active.
            if (!_CurrentStates.ContainsKey(stateName))
            {
                _CurrentStates.Add(stateName, mStateDict[stateName]);
                mStateDict[stateName].Enter();
            }
        }

        /// <summary>
        /// Remove a state from FSM current states list, then this state exits.
        /// </summary>
        /// <param name="stateName">state's name</param>
        public void RemoveState(String stateName)
        {
            if (_CurrentStates.ContainsKey(stateName))
            {
                // Removed before Exit is called, so Exit sees the state as already inactive.
                _CurrentStates.Remove(stateName);
                mStateDict[stateName].Exit();
            }
        }

        /// <summary>
        /// Clear current states list, but not clear final state.
        /// </summary>
        public void ClearCurrentStates()
        {
            // Either every active state is cleared or none is; Exit is not called on the cleared
            // states.
            if (!_CurrentStates.ContainsValue(FinalState))
            {
                _CurrentStates.Clear();
            }
        }

        /// <summary>
        /// Check whether current state list contains a state which compare by state's name
        /// </summary>
        /// <param name="stateName">state's name</param>
        /// <returns></returns>
        public bool ContainsState(String stateName)
        {
            if (_CurrentStates.ContainsKey(stateName))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Get current states count
        /// </summary>
        /// <returns></returns>
        public int GetCurrentStateCount()
        {
            return _CurrentStates.Count;
        }

        /// <summary>
        /// Switch is a act list excutor,make WMan(WaterdropMan.cs) to act.
        /// </summary>
        public void Act()
        {
            // Rebuilds the character's list of active state names each frame, in dictionary order,
            // and runs each state.
            _WaterdropMan.CurrentState.Clear();
            foreach (KeyValuePair<String, IState> state in _CurrentStates)
            {
                _WaterdropMan.CurrentState.Add(state.Key);
                state.Value.Excute();
            }
        }
    }
}
