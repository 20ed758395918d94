/*
 * Checks the untyped command parameters against the type each event action expects, before
 * SystemPropertiesHelper serializes them into a request; each overload handles one action enum.
 */
using System;
using Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.Enums;

namespace Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.JsonObjects
{
    public sealed class CommandFactory
    {
        public static Object Create(PackageCatalogEventAction action, Object cmd)
        {
            switch (action)
            {
                case PackageCatalogEventAction.LaunchExe_Action:
                    // The as cast yields null when cmd is any other type, so, for example, an
                    // AppServiceNotificationCommand passed with LaunchExe_Action is sent as null.
                    return cmd as LaunchCommand;
                // Actions without a known command type pass cmd through unchanged, including null.
                default:
                    return cmd;
            }
        }

        public static Object Create(EventAction action, Object cmd)
        {
            switch (action)
            {
                case EventAction.LaunchExe_Action:
                    return cmd as LaunchCommand;
                // Same check as the launch case: a mismatched object becomes null.
                case EventAction.AppServiceNotification_Action:
                    return cmd as AppServiceNotificationCommand;
                default:
                    return cmd;
            }
        }

        public static Object Create(FusionEventAction action, Object cmd)
        {
            switch (action)
            {
                case FusionEventAction.LaunchExe_Action:
                    return cmd as LaunchCommand;
                case FusionEventAction.AppServiceNotification_Action:
                    return cmd as AppServiceNotificationCommand;
                default:
                    return cmd;
            }
        }
    }
}
