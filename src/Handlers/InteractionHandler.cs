/*
 * Connects the shared client's interaction events to the shared interaction service.
 * InitializeAsync subscribes the handler, and each interaction then becomes a context that the
 * service executes. Nothing reaches the handler until InitializeAsync has run, and each extra call
 * subscribes it again, so one interaction would then be executed more than once.
 */
using Discord;
using Discord.Interactions;
using Discord.WebSocket;
using System;
using System.Threading.Tasks;

namespace The_GARRETRA.Handlers
{
    class InteractionHandler
    {
            public async Task InitializeAsync()
            {
                Global._client.InteractionCreated += HandleInteractionAsync;
            }

            private async Task HandleInteractionAsync(SocketInteraction arg)
            {
                var ctx = new SocketInteractionContext(Global._client, arg);
                var result = await Global._InteractionService.ExecuteCommandAsync(ctx, null);

                if (!result.IsSuccess)
                    switch (result.Error)
                    {
                        // Only precondition failures get a private reply; any other error ends
                        // silently with no response.
                        case InteractionCommandError.UnmetPrecondition:
                            await arg.RespondAsync(text: "I'm missing permissions to execute this command. Consider checking my permissions.", ephemeral: true);
                            break;
                        default:
                            break;

                    }
            }
    }
}
