// Stand-in for Twitch's chat service, which the game's TwitchManager logs in to as a chat (IRC)
// client. There is no network: a connection is a queue of lines in this process. The service answers
// a login with its welcome, or refuses it when the OAuth token is empty, joins the client to the
// channel it asks for, and hands each viewer's line that the start or a test posts to every client
// in a channel.
using System.Collections.Generic;
using UnityEngine;

public static class TwitchChatService
{
    private static readonly List<TwitchChatConnection> s_connections = new List<TwitchChatConnection>();

    public static TwitchChatConnection Open()
    {
        TwitchChatConnection connection = new TwitchChatConnection();
        s_connections.Add(connection);
        return connection;
    }

    /// <summary>
    /// A viewer's line in the chat of every channel that a client has joined.
    /// </summary>
    public static void Post(string a_viewer, string a_text)
    {
        bool delivered = false;
        foreach (TwitchChatConnection connection in s_connections)
        {
            if (connection.Channel != null)
            {
                delivered = true;
                connection.Deliver(":" + a_viewer + "!" + a_viewer + "@" + a_viewer + ".tmi.twitch.tv PRIVMSG " + connection.Channel + " :" + a_text);
            }
        }
        if (!delivered)
        {
            Debug.Log("Twitch chat service: no client is in a channel, so " + a_viewer + "'s line goes unread");
        }
    }

    internal static void Close(TwitchChatConnection a_connection)
    {
        s_connections.Remove(a_connection);
    }
}

/// <summary>
/// One client's connection: the lines it sends, and the lines the service sends back, read in order.
/// </summary>
public class TwitchChatConnection
{
    private readonly Queue<string> m_received = new Queue<string>();
    private string m_token;
    private string m_nick;

    public string Channel { get; private set; }

    public void Send(string a_line)
    {
        string[] parts = a_line.Split(new[] { ' ' }, 2);
        string argument = parts.Length > 1 ? parts[1] : string.Empty;
        switch (parts[0])
        {
            case "PASS":
                m_token = argument.StartsWith("oauth:") ? argument.Substring(6) : argument;
                break;
            case "NICK":
                if (string.IsNullOrEmpty(m_token))
                {
                    Deliver(":tmi.twitch.tv NOTICE * :Login authentication failed");
                    TwitchChatService.Close(this);
                    break;
                }
                m_nick = argument;
                Debug.Log("Twitch chat service: " + m_nick + " logged in");
                Deliver(":tmi.twitch.tv 001 " + m_nick + " :Welcome, GLHF!");
                break;
            case "JOIN":
                if (m_nick != null)
                {
                    Channel = argument;
                    Deliver(":" + m_nick + "!" + m_nick + "@" + m_nick + ".tmi.twitch.tv JOIN " + argument);
                }
                break;
        }
    }

    public bool TryReceive(out string a_line)
    {
        a_line = m_received.Count > 0 ? m_received.Dequeue() : null;
        return a_line != null;
    }

    public void Close()
    {
        Channel = null;
        TwitchChatService.Close(this);
    }

    internal void Deliver(string a_line)
    {
        m_received.Enqueue(a_line);
    }
}
