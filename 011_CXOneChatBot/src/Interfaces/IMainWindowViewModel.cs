/*
 * What a window needs from its view model: a loading flag, the loaded command, the page address
 * and the launch context.
 */
using System;
using Rallato.Common.MVPCore.Commands;
using CXOneChatBot.DTOs;

namespace CXOneChatBot.Interfaces
{
    public interface IMainWindowViewModel
    {
        bool IsLoading { get; set; }
        ICommand LoadedCommand { get; }
        Uri Uri { get; set; }
        string LaunchContext { get; set; }
    }
}
