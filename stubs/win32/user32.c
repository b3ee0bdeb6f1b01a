/*
 * Stand-in for the Windows user32.dll function the program imports: PostThreadMessage.
 * There is no Windows message queue here, so no thread can receive the message and the call
 * fails, as it does on Windows for a thread without a message queue.
 */
#include <stdint.h>

int PostThreadMessage(int thread_id, unsigned int msg, intptr_t wparam, intptr_t lparam)
{
    (void)thread_id;
    (void)msg;
    (void)wparam;
    (void)lparam;
    return 0;
}
