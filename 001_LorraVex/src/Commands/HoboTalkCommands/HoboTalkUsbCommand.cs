using Google.Protobuf;
using LorraVex.HoboTalk;
using Command = LorraVex.HoboTalk.Command;
using LorraVex.Logs;
using System;
using System.Collections.Generic;

namespace LorraVex.Commands.HoboTalkCommands;

/// <summary>
/// Base class for USB commands whose arguments are a serialized protobuf MessageBlock, carried in a
/// HoboTalkPacket.
/// </summary>
public class HoboTalkUsbCommand : DeviceCommand, IHoboTalkUsbCommand
{
    protected readonly HoboTalkPacket HTPacket;
    /// <summary>
    /// These properties read and write straight through to HTPacket, so setting them after the
    /// command bytes are built does not change those bytes.
    /// </summary>
    public byte SourceAddress
    {
        get => HTPacket.SourceAddress;
        protected set => HTPacket.SourceAddress = value;
    }
    public byte DestinationAddress
    {
        get => HTPacket.DestinationAddress;
        protected set => HTPacket.DestinationAddress = value;
    }
    public HTCommand Command
    {
        get => HTPacket.Command;
        protected set => HTPacket.Command = value;
    }
    public byte[] ArgumentBytes
    {
        get => HTPacket.Arguments;
        protected set => HTPacket.Arguments = value;
    }

    public byte ErrorCode { get; protected set; }
    public bool AdditionalRead { get; protected set; }

    /// <summary>
    /// Response source: CA/HA (not cloud)
    /// </summary>
    public byte ResponseSource { get; protected set; }

    public HoboTalkUsbCommand(ILogger logger, byte commandByte = 0, byte subCommandByte = 0)
        : base(logger, commandByte, subCommandByte)
    {
        // Nine bytes of packet framing that come on top of the argument data.
        _overheadLength = 9;
        HTPacket = new HoboTalkPacket();
        // By default a response is expected from the same value as the command byte; subclasses
        // may change this.
        ResponseSource = commandByte;
    }

    protected virtual byte[]? InitializeCommandBytes()
    {
        return HTPacket.GetPacketBytes();
    }

    //GPB Extension
    //protocol buffers dont have a way to parse any kind of gpb message so creating a parser 
    //with the entire extension registry.
    private static readonly MessageParser<MessageBlock> _cachedMessageBlockParser = MessageBlock.Parser.WithExtensionRegistry(BuildExtensionRegistry());

    /// <summary>
    /// Registers every known extension so that a parsed MessageBlock keeps typed extension fields
    /// instead of leaving them as unknown fields.
    /// </summary>
    private static ExtensionRegistry BuildExtensionRegistry()
    {
        var commonRegistry = new ExtensionRegistry();
        commonRegistry.AddRange(ProtobufJsonExtensions.AllProtoExtensions);
        return commonRegistry;
    }

    public MessageBlock ByteToProtoBuff(byte[] buff)
    {
        return _cachedMessageBlockParser.ParseFrom(buff);
    }

    public MessageBlock ByteToProtoBuff(ReadOnlySpan<byte> buff)
    {
        return _cachedMessageBlockParser.ParseFrom(buff);
    }

    public string GetFormattedMessage(MessageBlock mb)
    {
        return mb.ToJsonWithAllExtensions(); //call to JSON extension
    }

    /// <summary>
    /// Extracts the settings from message block for specific moduletype and extension 
    /// </summary>
    /// <typeparam name="T"> Any Parser Type like SendLogsConfig etc</typeparam>
    /// <param name="buff">Gpb byte array</param> 
    /// <param name="settings">Output- Gpb Component settings</param> 
    /// <param name="type">Module Type </param>
    /// <param name="extension">Gpb Module extension </param>
    /// <returns>Module Uid </returns>
    public int GetGPBSettings<T>(byte[] buff, out T settings, ModuleType type, Extension<ModuleSettings, T> extension)
    {
        // The whole reply is parsed once before searching it.
        MessageBlock mb = ByteToProtoBuff(buff);
        _logger.Debug("Response of ProtoCommand " + CommandName + "=> " + GetFormattedMessage(mb));

        // The first config entry whose module info matches the requested type and has module
        // settings wins, and later matches are ignored.
        foreach (var cfg in mb.Config)
        {
            var modInfo = cfg.Info.GetExtension(ModuleInfo.Extensions.Module);

            if (modInfo != null && modInfo.Type == type)
            {
                var modSet = cfg.Settings.GetExtension(ModuleSettings.Extensions.Module);

                if (modSet != null)
                {
                    settings = modSet.GetExtension(extension);
                    // The protobuf uid is unsigned; a value above int.MaxValue becomes negative
                    // here and can be mistaken for the -1 not-found result.
                    return (int)cfg.Uid;
                }
            }
        }
        // When nothing matches, settings is default(T), which is null for message types, and -1 is
        // returned.
        settings = default(T);
        return -1;
    }

    /// <summary>
    /// Get the gpb command response 
    /// </summary>
    /// <param name="buff">Protobuf message</param> 
    /// <returns>True if operation was success false otherwise</returns>
    public bool GetGpbCommandResponse(byte[] buff)
    {
        MessageBlock mb = ByteToProtoBuff(buff);
        _logger.Debug("Response of ProtoCommand " + CommandName + "=> " + GetFormattedMessage(mb));

        // An empty CmdResponse list counts as success, because only an explicit non-Success entry
        // makes this return false.
        foreach (var cmd in mb.CmdResponse)
        {
            if (cmd.OpStatus != OperationStatus.Success)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Create Gpb command structure to send to Module
    /// </summary>
    /// <typeparam name="T">Gpb command message type</typeparam>
    /// <param name="command">Command message</param> 
    /// <param name="commandType">command type</param> 
    /// <param name="commandExtension">gpb command extension</param> 
    /// <returns>Gpb message block structure</returns>
    public MessageBlock MakeMessageBlock<T>(T command, Command.Types.CommandType commandType, Extension<Command, T> commandExtension)
    {
        // The message block holds exactly one command, tagged with commandType, with the payload
        // attached through its extension.
        var cmd = new Command();
        cmd.Type = commandType;
        cmd.SetExtension(commandExtension, command);
        return new MessageBlock { Command = { cmd } };
    }

    /// <summary>
    /// Create Gpb Module settings config used inside set config and activate commands 
    /// </summary>
    /// <typeparam name="S">Gpb Module Component settings</typeparam>
    /// <param name="uid">Module or Component unique id</param> 
    /// <param name="settings">Module or Component settings</param> 
    /// <param name="settingExtension">Gpb Module extension</param> 
    /// <returns>Gpb configuration record used to send to module with SetConfig command type</returns>
    public ConfigRecord MakeConfigRecord<S>(int uid, S settings, Extension<ModuleSettings, S> settingExtension)
    {
        // Settings are wrapped twice, in ModuleSettings and then in ComponentSettings under the
        // module extension; GetGPBSettings reads this same nesting.
        var mod_setting = new ModuleSettings();
        mod_setting.SetExtension(settingExtension, settings);

        var comp_settings = new ComponentSettings();
        comp_settings.SetExtension(ModuleSettings.Extensions.Module, mod_setting);

        return new ConfigRecord
        {
            Uid = (uint)uid,
            Settings = comp_settings,
        };
    }

    /// <summary>
    /// Create Gpb Module settings config used inside set config and activate commands 
    /// </summary>
    /// <typeparam name="S">Gpb Module Component settings</typeparam>
    /// <param name="uid">Module or Component unique id</param> 
    /// <param name="settings">Module or Component settings</param> 
    /// <param name="settingExtension">Gpb Component-only extension</param> 
    /// <returns>Gpb configuration record used to send to module with SetConfig command type</returns>
    public ConfigRecord MakeConfigRecord<S>(int uid, S settings, Extension<ComponentSettings, S> settingExtension)
    {
        // Component-level settings go directly on ComponentSettings with no ModuleSettings layer,
        // so the module-based GetGPBSettings cannot find them.
        var comp_settings = new ComponentSettings();
        comp_settings.SetExtension(settingExtension, settings);

        return new ConfigRecord
        {
            Uid = (uint)uid,
            Settings = comp_settings,
        };
    }
}
