/*
 * A command with no parameters whose result is the newly generated device key.
 */
using System;
using Torvevik.Core.Common.Commands;

namespace Spotter.Mobile.Core.Features.Device
{
    public class GenerateDeviceKeyCommand : ICommand<Guid>
    {
    }
}
