/*
 * Keeps strings in a singly linked first-in, first-out queue: Push links a new node after rear,
 * Pop unlinks from front, and GetFoundAltText copies whatever is still queued, front to rear, into
 * a list.
 */
using System.Collections.Generic;

namespace Validation
{
    class Node
    {
        public Node next;
        public Node prev;
        public string data;
    }
    class DQueue
    {
        Node front, rear;
        int size;
        public DQueue() { }
        public void Push(string key)
        {
            Node temp = new Node();
            temp.data = key;
            temp.next = null;
            // An empty queue has both ends null, so the first node becomes both front and rear.
            if (front == null && rear == null)
            {
                front = rear = temp;
                return;
            }
            rear.next = temp;
            rear = temp;
            size++;
        }
        public string Pop()
        {
            if (rear == null)
                return null;
            // With one node left, both ends are cleared so the next Push sees an empty queue
            // again.
            if (front == rear)
            {
                string data = front.data;
                front = rear = null;
                return data;
            }
            else
            {
                 Node temp = front;
                front = front.next;
                return temp.data;
            }
        }
        public override string ToString()
        {
            Node temp = front;
            return temp.data;
        }
        public List<string> GetFoundAltText()
        {
            List<string> foundAltText = new List<string>();
            Node temp = front;
            // Popped items are not included, since front has moved past them, and an empty queue
            // gives an empty list.
            while(temp != null)
            {
                foundAltText.Add(temp.data);
                temp = temp.next;
            }
            return foundAltText;
        }
    }
}
